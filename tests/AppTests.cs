/*
 * Runs the whole app from scripts: Run takes a directory from NewDevice, newline-separated
 * commands (taps, menu picks, camera scans, typed values, dialog answers) and optionally a file to
 * open, and returns the rendered text that the assertions search. A second Run on the same
 * directory starts anew from what was stored, which is how these tests check that changes persist.
 */
using System.IO;
using Xunit;
using static Braretix.XpressCompanion.Tests.AppRun;

namespace Braretix.XpressCompanion.Tests
{
    public class AppTests
    {
        private const string Label = "XC1-0123abcd-0000-1111-2222-333344445555 MAC:00-1A-2B-3C-4D-5E";
        /// <summary>
        /// Gives Id 1 to a device scanned from Label and Id 2 to a hand-entered AHU-7 whose MAC
        /// ends in 5F.
        /// </summary>
        private const string TwoDevices = "tap AddController\ncamera " + Label + "\nok\n"
            + "tap AddController\nmenu Manual input\ntype Hostname AHU-7\ntype MacAddress 00-1A-2B-3C-4D-5F\nmenu save_menu\n";
        /// <summary>
        /// Row AHU-1 is complete, AHU-2 lacks a MAC, the third row lacks a hostname, and the last
        /// row repeats AHU-1, so 3 rows are imported and 1 is ignored.
        /// </summary>
        private const string FourRows = "Hostname;Mac Address;Host ID\nAHU-1;00-1A-2B-3C-4D-5E;XC1-0123abcd-0000-1111-2222-333344445555\nAHU-2;;\n;00:1A:2B:3C:4D:5F;\nAHU-1;00:1A:2B:3C:4D:61;\n";
        /// <summary>
        /// The expected hostname joins the host ID's XC1 prefix to the last three MAC bytes,
        /// 3C4D5E.
        /// </summary>
        private const string ScannedDevice = "Id: 1, Hostname: XC1-3C4D5E, MacAddress: 00:1A:2B:3C:4D:5E, HostId: XC1-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 1";

        [Fact]
        public void TheStartShowsTheListWithItsDrawerAndTabsAndAboutShowsTheVersions()
        {
            var output = Run(NewDevice(), "screen\nmenu About\nscreen\n");

            Assert.Contains("activity: HostActivity", output);
            // An empty directory gives 0/0, and the asterisk marks the selected drawer entry and
            // tab.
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
            // The text that is not a label adds nothing, so the next scan still yields Id 1, and
            // ok answers the hostname dialog.
            var output = Run(device, $"tap AddController\ncamera not a label\ncamera {Label}\nok\nscreen\n");

            Assert.Contains("dialog: Hostname | [OK]", output);
            Assert.Contains("    - " + ScannedDevice + "\n", output);
            Assert.Contains("DeviceCompleteScore: 1/1", output);

            // Scanning the same label again adds no twin: a dialog reports the MAC in use and the
            // existing device's detail opens.
            output = Run(device, $"screen\ntap AddController\ncamera {Label}\nok\nscreen\n");
            Assert.Contains("    - " + ScannedDevice + "\n", output);
            Assert.Contains("dialog: MAC address in use | The MAC address 00:1A:2B:3C:4D:5E is already used", output);
            Assert.Contains("fragment DeviceDetailFragment\n    Id: 1\n", output);
        }

        [Fact]
        public void AHandEnteredDeviceIsStoredOnceItsFieldsPassTheirChecks()
        {
            // The empty save keeps the edit screen with a hostname error; the valid save turns
            // dashes into colons, keeps the letter case and takes the model from the XC2 host ID
            // prefix.
            var output = Run(NewDevice(), "tap AddController\nmenu Manual input\nmenu save_menu\nscreen\n"
                + "type Hostname AHU-7\ntype MacAddress 00-1a-2b-3c-4d-5f\ntype HostId XC2-0123abcd-0000-1111-2222-333344445555\nmenu save_menu\nscreen\n");

            Assert.Contains("fragment EditDeviceFragment", output);
            Assert.Contains("error Errors['Hostname']: A hostname is required", output);
            Assert.Contains("    - Id: 1, Hostname: AHU-7, MacAddress: 00:1a:2b:3c:4d:5f, HostId: XC2-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 2\n", output);
        }
    
        [Fact]
        public void DetailsEditOnlyWhatTheDeviceAllowsAndRefuseTakenValues()
        {
            // Device 1 was scanned, so EditMacAddress only shows a dialog, and ahu-7 clashes with
            // device 2 despite its case. Device 2 was typed in, so its MAC can be changed.
            var output = Run(NewDevice(), TwoDevices + "tap ShowDetailedDeviceInfo 1\ntap EditMacAddress\ntap EditHostname\ntype Value ahu-7\nok\nscreen\ntype Value CTRL-1\nok\nscreen\n"
                + "back\ntap ShowDetailedDeviceInfo 2\ntap EditMacAddress\ntype Value 00-1A-2B-3C-4D-60\nok\nback\nscreen\n");

            Assert.Contains("error Errors['Value']: Another device has this hostname", output);
            Assert.Contains("screen: HostActivity \"CTRL-1\"", output);
            // There is exactly one MAC dialog, for device 1 and none for device 2.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "dialog: MAC address \\| \\[OK\\]"));
            Assert.EndsWith("- Id: 1, Hostname: CTRL-1, MacAddress: 00:1A:2B:3C:4D:5E, HostId: XC1-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 1\n"
                + "    - Id: 2, Hostname: AHU-7, MacAddress: 00:1A:2B:3C:4D:60, HostId: , ModelName: N/A\n", output);
        }

        [Fact]
        public void DeletingFromTheDetailsRemovesTheDeviceAndReturnsToTheList()
        {
            var device = NewDevice();
            var output = Run(device, TwoDevices + "tap ShowDetailedDeviceInfo 1\nmenu delete_device_menu\nscreen\n");

            Assert.Contains("screen: HostActivity \"Devices\"", output);
            // A new run reads storage; the text before the drawer header ends with the score,
            // which now counts one device.
            Assert.EndsWith("DeviceCompleteScore: 1/1\n", Run(device, "menu About\nscreen\n").Split("    navigation_header_container")[0]);
        }

        [Fact]
        public void ClearingTheListAsksFirst()
        {
            var device = NewDevice();
            var output = Run(device, TwoDevices + "menu clear_device_list_menu\ncancel\nscreen\nmenu clear_device_list_menu\nok\n");

            Assert.Contains("dialog: Clear the list | Delete every device of the list? | [Cancel] | [Clear]", output);
            Assert.Contains("DeviceCompleteScore: 2/2", output);
            // A new run on the same directory shows that the confirmed clear was stored.
            Assert.Contains("DeviceCompleteScore: 0/0", Run(device, "screen\n"));
        }
    
        [Fact]
        public void AFileOpenedWithTheAppIsMergedIntoTheStoredList()
        {
            var device = NewDevice();
            File.WriteAllText(Path.Combine(device, "list.csv"), FourRows);
            // Its AHU-1 row matches the stored AHU-1, and its AHU-9 row gives device 3 a hostname
            // through its MAC, so both count as imported but no device is added.
            File.WriteAllText(Path.Combine(device, "again.csv"), "Hostname,Mac Address\nAHU-1,00:1A:2B:3C:4D:5E\nAHU-9,00:1A:2B:3C:4D:5F\n");
            File.WriteAllText(Path.Combine(device, "nohost.csv"), "Name,Mac Address\nX,00:1A:2B:3C:4D:70\n");

            // Only AHU-1 has both a hostname and a MAC, hence the score of 1/3.
            var output = Run(device, "screen\ntab Incomplete\nscreen\n", "list.csv");
            Assert.Contains("toast: 3 devices imported, 1 ignored", output);
            Assert.Contains("DeviceCompleteScore: 1/3", output);
            Assert.Contains("    - Id: 2, Hostname: AHU-2, MacAddress: , HostId: , ModelName: N/A\n    - Id: 3, Hostname: , MacAddress: 00:1A:2B:3C:4D:5F,", output);

            output = Run(device, "screen\n", "again.csv");
            Assert.Contains("toast: 2 devices imported", output);
            Assert.Contains("DeviceCompleteScore: 2/3", output);
            Assert.Contains("- Id: 3, Hostname: AHU-9, MacAddress: 00:1A:2B:3C:4D:5F,", output);

            output = Run(device, "screen\n", "content://nohost.csv");
            Assert.Contains("toast: The file has no Hostname column: nothing was imported", output);
            Assert.Contains("activity: HostActivity", output);
        }

        [Fact]
        public void IncompleteDevicesAreCompletedWithAHostnameOrAScan()
        {
            var device = NewDevice();
            File.WriteAllText(Path.Combine(device, "list.csv"), FourRows);
            // Device 3 lacks a hostname and gets one typed in; device 2 lacks a MAC and gets it,
            // along with a host ID, from a scan.
            var output = Run(device, "tab Incomplete\ntap ShowDetailedDeviceInfo 3\ntype Value AHU-3\nok\n"
                + "tap ShowDetailedDeviceInfo 2\ncamera XC2-0123abcd-0000-1111-2222-333344445555 MAC:00-1A-2B-3C-4D-62\nscreen\ntab Complete\nscreen\n", "list.csv");

            Assert.Contains("DeviceCompleteScore: 3/3", output);
            Assert.Contains("    - Id: 3, Hostname: AHU-3, MacAddress: 00:1A:2B:3C:4D:5F, HostId: , ModelName: N/A\n"
                + "    - Id: 2, Hostname: AHU-2, MacAddress: 00:1A:2B:3C:4D:62, HostId: XC2-0123abcd-0000-1111-2222-333344445555, ModelName: Xpress Controller 2\n", output);
        }
    
        [Fact]
        public void TheListIsMailedAsACsvThatImportsBackWithoutTwins()
        {
            var device = NewDevice();
            File.WriteAllText(Path.Combine(device, "mac.csv"), "Hostname,Mac Address\n,00:1A:2B:3C:4D:70\n");
            var output = Run(device, $"tap AddController\ncamera {Label}\nok\nmenu Email device list\n", "mac.csv");

            Assert.Contains("mail: to: ; subject: Controller list; body: The list of registered controllers is attached.\n", output);
            // The attachment must equal the list saved under sdcard, and StartsWith skips each
            // row's trailing timestamp.
            var attachment = output.Split("  attachment: ")[1].Trim();
            var lines = File.ReadAllLines(attachment);
            Assert.Equal(File.ReadAllText(Path.Combine(device, "sdcard", "Xpress Companion", "DeviceList.csv")), File.ReadAllText(attachment));
            Assert.Equal("Hostname,Mac Address,Model Type,Host ID,Manual Input,Timestamp", lines[0]);
            Assert.StartsWith("\"\",\"00:1A:2B:3C:4D:70\",\"N/A\",\"\",\"False\",", lines[1]);
            Assert.StartsWith("\"XC1-3C4D5E\",\"00:1A:2B:3C:4D:5E\",\"XC1\",\"XC1-0123abcd-0000-1111-2222-333344445555\",\"False\",", lines[2]);

            // Re-importing the mailed file matches both rows to stored devices, so the list keeps
            // two devices, one of them complete.
            output = Run(device, "screen\n", attachment);
            Assert.Contains("toast: 2 devices imported", output);
            Assert.Contains("DeviceCompleteScore: 1/2", output);
        }
    }
}
