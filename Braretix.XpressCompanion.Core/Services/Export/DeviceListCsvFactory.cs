using Braretix.XpressCompanion.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Plugins.File;
using MvvmCross.Platform;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using System.IO;

namespace Braretix.XpressCompanion.Core.Services.Export
{
    /// <summary>
    /// CSV factory producing a list of various type of Device.
    /// </summary>
    public class DeviceListCsvFactory
    {
        /// <summary>
        /// The CSV template resource key.
        /// </summary>
        private readonly string m_CsvTemplateResourceKey = "csv_template";

        /// <summary>
        /// The CSV export directory resource key.
        /// </summary>
        private readonly string m_DirectoryResourceKey = "app_name";

        /// <summary>
        /// The CSV export file name.
        /// </summary>
        private readonly string m_CsvDeviceListName = "DeviceList.csv";

        /// <summary>
        /// The CSV delimiter.
        /// </summary>
        private readonly char m_CsvDelimiter = ',';

        /// <summary>
        /// The external path generated for csv device list.
        /// </summary>
        public string CsvDeviceListPath
        {
            get
            {
                // The export folder name comes from the app_name resource, so the path changes
                // with localisation of that string.
                return Path.Combine(Mvx.Resolve<IResourceLoader>().GetString(m_DirectoryResourceKey), m_CsvDeviceListName);
            }
        }

        /// <summary>
        /// The csv device list file name.
        /// </summary>
        public string CsvDeviceListFileName
        {
            get
            {
                return m_CsvDeviceListName;
            }
        }

        /// <summary>
        /// Creates the device list csv file.
        /// </summary>
        public async Task CreateDeviceListCsvFile(IEnumerable<Device> devices)
        {
            var fileStore = Mvx.Resolve<MvxFileStoreBase>();
            fileStore.EnsureFolderExists(Mvx.Resolve<IResourceLoader>().GetString(this.m_DirectoryResourceKey));
            // The old file is deleted first so that the new content fully replaces it.
            fileStore.DeleteFile(CsvDeviceListPath);
            await fileStore.WriteFileAsync(CsvDeviceListPath, BuildCsvDeviceList(devices));
        }

        /// <summary>
        /// Builds the device list CSV.
        /// </summary>
        private string BuildCsvDeviceList(IEnumerable<Device> deviceList)
        {
            // The template string serves both as the first CSV line (the header) and, split on
            // commas, as the column order for every row.
            var csvBuilder = new StringBuilder(Mvx.Resolve<IResourceLoader>().GetString(m_CsvTemplateResourceKey));

            var csvHeader = Mvx.Resolve<IResourceLoader>().GetString(m_CsvTemplateResourceKey).Split(new char[] { m_CsvDelimiter });

            foreach (var device in deviceList)
            {
                csvBuilder.AppendLine();

                foreach (var header in csvHeader)
                {
                    string contentToBeAppended = string.Empty;
                    // Headers are matched exactly. An unknown header gives an empty cell, but its
                    // delimiter is still written.
                    if (header == "Hostname")
                        contentToBeAppended = "\"" + device.Hostname?.Replace("\"", "\"\"") + "\"";
                    else if (header == "Mac Address")
                        contentToBeAppended = "\"" + device.MacAddress + "\"";
                    else if (header == "Model Type")
                        contentToBeAppended = "\"" + device.ModelType + "\"";
                    else if (header == "Host ID")
                        contentToBeAppended = "\"" + device.HostId?.Replace("\"", "\"\"") + "\"";
                    else if (header == "Manual Input")
                        contentToBeAppended = string.Format("\"{0}\"", device.IsFromManualInput);
                    else if (header == "Timestamp")
                        contentToBeAppended = "\"" + device.ScanDate.ToString() + "\"";
                    csvBuilder.Append(contentToBeAppended);
                    // Every cell is followed by a comma; the one after the row's last cell is
                    // taken off below, so a row has as many columns as the header line.
                    csvBuilder.Append(m_CsvDelimiter);
                }
                csvBuilder.Length--;
            }

            return csvBuilder.ToString();
        }
    }
}
