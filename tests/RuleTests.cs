/*
 * Checks the field rules on their own: MacAddressHelper's accepted forms and comparison, then the
 * edit view models, whose Errors map holds a resource key for each failing field. Shown, from the
 * shared setup, records the presentation hints that the view models emit, so an empty list means
 * no screen was closed.
 */
using System.Linq;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;
using static Braretix.XpressCompanion.Tests.CoreTestSetup;

namespace Braretix.XpressCompanion.Tests
{
    public class RuleTests
    {
        [Fact]
        public void MacAddressesAreValidInDashColonOrPlainFormAndCompareInColonForm()
        {
            Assert.All(new[] { "00-1a-2B-3C-4D-5E", "00:1A:2B:3C:4D:5E", "001A2B3C4D5E" }, m => Assert.True(MacAddressHelper.MacAddressValid(m)));
            // Separators may not be mixed, all six bytes are needed, only hex digits pass, and an
            // empty string fails.
            Assert.All(new[] { "00-1A:2B-3C-4D-5E", "00:1A:2B:3C:4D", "001A2B3C4D5G", "" }, m => Assert.False(MacAddressHelper.MacAddressValid(m)));
            Assert.Equal("00:1A:2B:3C:4D:5E", MacAddressHelper.FormatMacAddress("001A2B3C4D5E"));
            Assert.Equal("00:1a:2b:3c:4d:5e", MacAddressHelper.FormatMacAddress("00-1a-2b-3c-4d-5e"));
            // Formatting keeps the letter case and returns text that is not a MAC unchanged.
            Assert.Equal("not a mac", MacAddressHelper.FormatMacAddress("not a mac"));
            Assert.True(MacAddressHelper.MacAddressIdentical("00-1a-2b-3c-4d-5e", "001A2B3C4D5E"));
        }

        [Fact]
        public async Task TheDeviceScreenKeepsItsErrorsUntilEveryFieldPasses()
        {
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" });
            // A blank hostname counts as missing.
            var vm = new EditDeviceViewModel { Hostname = " ", MacAddress = "00-1A-2B", HostId = "XC1-123" };
            vm.ApplyCommand.Execute(null);
            Assert.Equal(("hostname_validation_required_error", "macaddress_validation_regex_error", "hostid_validation_regex_error"),
                (vm.Errors["Hostname"], vm.Errors["MacAddress"], vm.Errors["HostId"]));

            vm.Hostname = "ahu-1";
            vm.MacAddress = "00-1a-2b-3c-4d-5e";
            // Duplicates are found regardless of case and MAC form, and a null host ID raises no
            // error.
            vm.HostId = null;
            vm.ApplyCommand.Execute(null);
            Assert.Equal(("hostname_validation_duplicate_error", "macaddress_validation_duplicate_error"), (vm.Errors["Hostname"], vm.Errors["MacAddress"]));
            Assert.True(vm.HasErrors);
            // No close hint was sent while errors remain.
            Assert.Empty(Shown);

            EditDeviceMessage sent = null;
            // The strong reference keeps the lambda alive until the token is disposed.
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<EditDeviceMessage>(m => sent = m, MvxReference.Strong);
            vm.Hostname = "AHU-2";
            vm.MacAddress = "00-1a-2b-3c-4d-5f";
            vm.ApplyCommand.Execute(null);
            token.Dispose();
            Assert.False(vm.HasErrors);
            // The sent device carries the MAC in colon form with its case kept, and the screen
            // then asks to close itself.
            Assert.Equal(("AHU-2", "00:1a:2b:3c:4d:5f"), (sent.Value.Hostname, sent.Value.MacAddress));
            Assert.Same(vm, Assert.IsType<MvxClosePresentationHint>(Shown.Single()).ViewModelToClose);
        }

        [Fact]
        public async Task TheSingleFieldScreensRefuseBadOrTakenValuesButKeepTheirOwn()
        {
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" }, new Device("00:1A:2B:3C:4D:5F") { Hostname = "AHU-2" });

            var hostname = new EditHostnameViewModel();
            // Init gives the screen its own hostname, which is then not counted as taken.
            hostname.Init(new EditHostnameViewModel.EditHostnameNavObject { Hostname = "AHU-2" });
            // null is missing, ahu-1 belongs to another device, and ahu-2 is this screen's own
            // value.
            Assert.Equal(new[] { "hostname_validation_required_error", "hostname_validation_duplicate_error", null },
                new string[] { null, "ahu-1", "ahu-2" }.Select(v => { hostname.Value = v; hostname.ApplyCommand.Execute(null); return hostname.Errors["Value"]; }));

            // A screen restored with a taken value still refuses it.
            hostname.Value = "ahu-1";
            hostname.ReloadState(hostname.SaveState());
            hostname.ApplyCommand.Execute(null);
            Assert.Equal("hostname_validation_duplicate_error", hostname.Errors["Value"]);

            var mac = new EditMacAddressViewModel();
            // A five-character fragment fails the format, the plain form of 5E is taken, and the
            // screen's own MAC passes in dashed lower case.
            mac.Init(new EditMacAddressViewModel.EditMacAddressNavObject { MacAddress = "00:1A:2B:3C:4D:5F" });
            Assert.Equal(new[] { "macaddress_validation_regex_error", "macaddress_validation_duplicate_error", null },
                new[] { "00-1A", "001a2b3c4d5e", "00-1a-2b-3c-4d-5f" }.Select(v => { mac.Value = v; mac.ApplyCommand.Execute(null); return mac.Errors["Value"]; }));

            // The plain form of 5E belongs to device AHU-1 and is still refused after the state
            // round trip.
            mac.Value = "001a2b3c4d5e";
            mac.ReloadState(mac.SaveState());
            mac.ApplyCommand.Execute(null);
            Assert.Equal("macaddress_validation_duplicate_error", mac.Errors["Value"]);

            var hostId = new EditHostIdViewModel();
            // No Init is needed here, and an empty host ID passes like a full one.
            Assert.Equal(new[] { "hostid_validation_regex_error", null, null },
                new[] { "XC1-0123abcd", "XC1-0123abcd-0000-1111-2222-333344445555", "" }.Select(v => { hostId.Value = v; hostId.ApplyCommand.Execute(null); return hostId.Errors["Value"]; }));
        }
    }
}
