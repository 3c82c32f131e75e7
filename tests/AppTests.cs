using Xunit;
using static Braretix.XpressCompanion.Tests.AppRun;

namespace Braretix.XpressCompanion.Tests
{
    public class AppTests
    {
        private const string Label = "XC1-0123abcd-0000-1111-2222-333344445555 MAC:00-1A-2B-3C-4D-5E";
        private const string ScannedDevice = "Id: 1, Hostname: XC1-3C4D5E, MacAddress: 00:1A:2B:3C:4D:5E, HostId: XC1-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 1";

        [Fact]
        public void TheStartShowsTheListWithItsDrawerAndTabsAndAboutShowsTheVersions()
        {
            var output = Run(NewDevice(), "screen\nmenu About\nscreen\n");

            Assert.Contains("activity: HostActivity", output);
            Assert.Contains("DeviceCompleteScore: 0/0", output);
            Assert.Contains("drawer: Devices*, Email device list, About\n", output);
            Assert.Contains("tabs: Complete*, Incomplete", output);
            Assert.Contains("fragment: AboutFragment", output);
            Assert.Contains("about_app_version_textview: 1.4.0", output);
            Assert.Contains("about_os_version_textview: 9", output);
        }
    
        [Fact]
        public void AScannedLabelIsNamedStoredAndKeptAndScanningItAgainOffersTheDevice()
        {
            var device = NewDevice();
            var output = Run(device, $"tap AddController\ncamera not a label\ncamera {Label}\nok\nscreen\n");

            Assert.Contains("dialog: Hostname | [OK]", output);
            Assert.Contains("    - " + ScannedDevice + "\n", output);
            Assert.Contains("DeviceCompleteScore: 1/1", output);

            output = Run(device, $"screen\ntap AddController\ncamera {Label}\nok\nscreen\n");
            Assert.Contains("    - " + ScannedDevice + "\n", output);
            Assert.Contains("dialog: MAC address in use | The MAC address 00:1A:2B:3C:4D:5E is already used", output);
            Assert.Contains("fragment DeviceDetailFragment\n    Id: 1\n", output);
        }

        [Fact]
        public void AHandEnteredDeviceIsStoredOnceItsFieldsPassTheirChecks()
        {
            var output = Run(NewDevice(), "tap AddController\nmenu Manual input\nmenu save_menu\nscreen\n"
                + "type Hostname AHU-7\ntype MacAddress 00-1a-2b-3c-4d-5f\ntype HostId XC2-0123abcd-0000-1111-2222-333344445555\nmenu save_menu\nscreen\n");

            Assert.Contains("fragment EditDeviceFragment", output);
            Assert.Contains("error Errors['Hostname']: A hostname is required", output);
            Assert.Contains("    - Id: 1, Hostname: AHU-7, MacAddress: 00:1a:2b:3c:4d:5f, HostId: XC2-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 2\n", output);
        }
    }
}
