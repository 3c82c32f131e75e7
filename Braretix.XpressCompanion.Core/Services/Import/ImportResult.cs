using System.Collections.Generic;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.Services.Import
{
    /// <summary>
    /// Encapsulates all objects produced by an import operation (example: successfully imported Devices, number of devices successfully imported...).
    /// </summary>
    public class ImportResult
    {
        /// <summary>
        /// The device catalogue successfully imported.
        /// </summary>
        public List<Device> ImportedDevice { get; set; }

        /// <summary>
        /// The number of record imported.
        /// </summary>
        public int RecordImportedCount { get; set; }

        /// <summary>
        /// The number of record ignored.
        /// </summary>
        public int RecordIgnoredCount { get; set; }
    }
}
