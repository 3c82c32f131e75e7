/*
 * Checks the CSV import and merge against the shared ProjectManager and the database: StoreAsync
 * resets the store to the given devices, and ImportAsync feeds text to the import and returns its
 * counts. Rows are split by the delimiter found in the header, values that fail their checks are
 * dropped, and rows matching stored devices by hostname or MAC update those devices instead of
 * adding new ones. Several tests compare the in-memory list with the database to show that both
 * stay alike.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.Services.Import.Exceptions;
using Xunit;
using static Braretix.XpressCompanion.Tests.CoreTestSetup;

namespace Braretix.XpressCompanion.Tests
{
    public class ImportTests
    {
        private const string HostId = "XC1-0123abcd-0000-1111-2222-333344445555";

        [Fact]
        public async Task EachDelimiterOfTheHeaderSplitsTheRows()
        {
            // StoreAsync runs on every pass so that Single finds only that pass's device.
            foreach (var d in new[] { ",", ";", "|", "^" })
            {
                await StoreAsync();
                var result = await ImportAsync($"Hostname{d}Mac Address{d}Host ID{d}Manual Input\nAHU-1{d}00-1A-2B-3C-4D-5E{d}{HostId}{d}true\n");

                Assert.Equal(1, result.RecordImportedCount);
                var device = ProjectManager.Instance.Devices.Single();
                // Dashes become colons, and true sets the manual-input flag.
                Assert.Equal(("AHU-1", "00:1A:2B:3C:4D:5E", HostId, true), (device.Hostname, device.MacAddress, device.HostId, device.IsFromManualInput));
            }
        }

        [Fact]
        public async Task QuotedFieldsKeepDoubledQuotesDelimitersAndLineBreaks()
        {
            await StoreAsync();
            // The first record's hostname holds doubled quotes, a comma and a CRLF; the blank line
            // is skipped and the plain MAC is formatted with colons.
            await ImportAsync("\"Hostname\",\"Mac Address\"\r\n\"AHU \"\"north\"\", 1\r\nfloor\",\"001A2B3C4D5E\"\r\n\r\nAHU-2,\n");

            Assert.Equal(new[] { "AHU \"north\", 1\r\nfloor", "AHU-2" }, ProjectManager.Instance.Devices.Select(d => d.Hostname));
            Assert.Equal("00:1A:2B:3C:4D:5E", ProjectManager.Instance.Devices[0].MacAddress);
        }

        [Fact]
        public async Task InvalidValuesAreDroppedAndEmptyRowsIgnored()
        {
            await StoreAsync();
            // Row 1 keeps only its hostname: the five-byte MAC and the short host ID are dropped,
            // and yes does not count as true. Row 2 keeps nothing valid and is ignored; row 3
            // keeps its plain MAC, and 1 does not count as true either.
            var result = await ImportAsync("Hostname;Mac Address;Host ID;Manual Input\nAHU-1;00-1A-2B-3C-4D;XC1-nope;yes\n;00:1a:2b:3c:4d:zz;;\n;001A2B3C4D5F;;1");

            Assert.Equal((2, 1), (result.RecordImportedCount, result.RecordIgnoredCount));
            var kept = ProjectManager.Instance.Devices.First();
            Assert.Equal(("AHU-1", null, null, false), (kept.Hostname, kept.MacAddress, kept.HostId, kept.IsFromManualInput));
            Assert.Equal(("00:1A:2B:3C:4D:5F", false), (ProjectManager.Instance.Devices[1].MacAddress, ProjectManager.Instance.Devices[1].IsFromManualInput));
        }

        [Fact]
        public async Task ASecondRowWithTheSameHostnameOrMacIsIgnored()
        {
            await StoreAsync();
            // ahu-1 repeats AHU-1 regardless of case, and AHU-2's dashed MAC equals the first MAC,
            // so both are ignored; AHU-3 has no MAC and is kept.
            var result = await ImportAsync("Hostname,Mac Address\nAHU-1,00:1A:2B:3C:4D:5E\nahu-1,00:1A:2B:3C:4D:5F\nAHU-2,00-1A-2B-3C-4D-5E\nAHU-3,\n");

            Assert.Equal((2, 2), (result.RecordImportedCount, result.RecordIgnoredCount));
            Assert.Equal(new[] { "AHU-1", "AHU-3" }, ProjectManager.Instance.Devices.Select(d => d.Hostname));
        }

        [Fact]
        public async Task AFileWithoutHostnameColumnIsRefused()
        {
            await StoreAsync();
            // The file is refused before anything is stored.
            await Assert.ThrowsAsync<HostnameNotFoundException>(() => ImportAsync("Name,Mac Address\nAHU-1,00:1A:2B:3C:4D:5E\n"));
            Assert.Empty(ProjectManager.Instance.Devices);
        }

        [Fact]
        public async Task RowsMatchingStoredDevicesCompleteThemInsteadOfAddingTwins()
        {
            // One device has only a hostname and the other only a MAC; each row fills in what its
            // match lacks.
            await StoreAsync(new Device { Hostname = "AHU-1" }, new Device("00:1A:2B:3C:4D:5F"));
            var result = await ImportAsync($"Hostname,Mac Address,Host ID\nAHU-1,00:1A:2B:3C:4D:5E,{HostId}\nAHU-2,00:1A:2B:3C:4D:5F,\n");

            Assert.Equal(2, result.RecordImportedCount);
            Assert.Equal(new[] { ("AHU-1", "00:1A:2B:3C:4D:5E", HostId), ("AHU-2", "00:1A:2B:3C:4D:5F", null) },
                ProjectManager.Instance.Devices.Select(d => (d.Hostname, d.MacAddress, d.HostId)));
            // The database also holds just two rows, so no twin was added there.
            Assert.Equal(2, (await Core.Services.Database.ProjectDataService.Instance.GetDeviceListAsync()).Count);
        }

        [Fact]
        public async Task RowsMatchingADeviceThatAnEarlierRowChangedLoseNothingAndKeepMemoryAndDatabaseAlike()
        {
            // One row finds the device by its hostname, the next by its MAC address: it is updated once.
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" });
            // The first row brings nothing new, and the second adds the host ID to the same
            // device, so one row is counted as imported.
            var result = await ImportAsync($"Hostname,Mac Address,Host ID\nAHU-1,,\n,00:1A:2B:3C:4D:5E,{HostId}\n");

            var stored = await Core.Services.Database.ProjectDataService.Instance.GetDeviceListAsync();
            Assert.Equal(new[] { ("AHU-1", "00:1A:2B:3C:4D:5E", HostId) }, stored.Select(d => (d.Hostname, d.MacAddress, d.HostId)));
            Assert.Equal(stored.Select(d => (d.Id, d.HostId)), ProjectManager.Instance.Devices.Select(d => (d.Id, d.HostId)));
            Assert.Equal(1, result.RecordImportedCount);

            // The second row finds, by its MAC address, the device that the first row deleted: it is added.
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" }, new Device("00:1A:2B:3C:4D:5F") { Hostname = "AHU-2" });
            // Row 1 matches AHU-1 by hostname and AHU-2 by MAC, so the two merge into the MAC
            // device.
            await ImportAsync("Hostname,Mac Address\nAHU-1,00:1A:2B:3C:4D:5F\nAHU-3,00:1A:2B:3C:4D:5E\n");

            stored = await Core.Services.Database.ProjectDataService.Instance.GetDeviceListAsync();
            Assert.Equal(new[] { ("AHU-1", "00:1A:2B:3C:4D:5F"), ("AHU-3", "00:1A:2B:3C:4D:5E") }, stored.Select(d => (d.Hostname, d.MacAddress)));
            Assert.Equal(stored.Select(d => d.Id), ProjectManager.Instance.Devices.Select(d => d.Id));
        }

        [Fact]
        public async Task AMergeThatFailsChangesNothingAndSaysSo()
        {
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" });
            var device = ProjectManager.Instance.Devices.Single();

            // Another connection holds the database for writing, so the merge's delete fails.
            using (var other = MvvmCross.Platform.Mvx.Resolve<MvvmCross.Plugins.Sqlite.IMvxSqliteConnectionFactory>().GetConnection("xpresscompanion.sqlite"))
            {
                other.BeginTransaction();
                other.Execute("UPDATE Device SET HostId = HostId");
                // With only an id to delete, the merge returns false while the other transaction
                // holds the write lock.
                Assert.False(Core.Services.Database.ProjectDataService.Instance.MergeDeviceListTransaction(new List<Device>(), new List<Device>(), new List<int> { device.Id }));
                // Rolling back releases the lock before the database is read again.
                other.Rollback();
            }
            // The device that was to be deleted is still stored.
            Assert.Single(await Core.Services.Database.ProjectDataService.Instance.GetDeviceListAsync());
        }

        [Fact]
        public async Task ARowWhoseHostnameAndMacMatchTwoDevicesMergesThemIntoTheMacOne()
        {
            await StoreAsync(new Device("00:1A:2B:3C:4D:5E") { Hostname = "AHU-1" }, new Device("00:1A:2B:3C:4D:5F") { Hostname = "AHU-2", HostId = HostId });
            var macDeviceId = ProjectManager.Instance.Devices[1].Id;
            // The row's hostname names device AHU-1, and its MAC names device AHU-2.
            await ImportAsync("Hostname,Mac Address\nAHU-1,00:1A:2B:3C:4D:5F\n");

            var stored = await Core.Services.Database.ProjectDataService.Instance.GetDeviceListAsync();
            // The survivor keeps the MAC device's Id and host ID and takes the row's hostname.
            Assert.Equal(new[] { (macDeviceId, "AHU-1", "00:1A:2B:3C:4D:5F", HostId) }, stored.Select(d => (d.Id, d.Hostname, d.MacAddress, d.HostId)));
            Assert.Equal(stored.Single().Id, ProjectManager.Instance.Devices.Single().Id);
        }
    }
}
