/*
 * Reads delimited text from a stream supplied by a static function and turns its rows into Device
 * objects, through one lazily created shared instance. ImportDeviceListFromStreamFactoryAsync
 * splits the input into a first header line and the remaining body. ProcessHeader detects the
 * delimiter and maps the four known column names to positions, then ProcessContent walks the body
 * character by character, honouring quoted cells, and builds one record per line. The delimiter
 * lives in a field that ProcessHeader sets and ProcessContent reads, so the header must be
 * processed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.Services.Import.Exceptions;
using System.IO;

namespace Braretix.XpressCompanion.Core.Services.Import
{
    /// <summary>
    /// Class to manage Imports from various formats.
    /// </summary>
    public class ImportManager
    {
        /// <summary>
        /// Returns the Singleton instance of ImportManager.
        /// </summary>
        public static ImportManager Instance
        {
            // The outer null check skips the lock once the instance exists; the inner check inside
            // the lock stops two threads that both saw null from each creating an instance.
            get
            {
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        if (m_Instance == null)
                            m_Instance = new ImportManager();
                    }
                }

                return m_Instance;
            }
        }

        #region Private properties
        private static ImportManager m_Instance;
        private static object m_SyncRoot = new object();
        /// <summary>
        /// A quote opens or closes a quoted section; inside one, delimiters and line breaks are
        /// kept as cell text.
        /// </summary>
        private const char EscapeChar = '"';
        private const char CarriageReturn = '\r';
        private const char LineFeed = '\n';
        private const string Hostname_Header = "Hostname";
        private const string MacAddress_Header = "Mac Address";
        private const string HostId_Header = "Host ID";
        private const string ManualInput_Header = "Manual Input";
        /// <summary>
        /// The whole string must be an alphanumeric name, a hyphen, then a GUID in 8-4-4-4-12 hex
        /// groups, e.g. "ABC1-0123abcd-0000-1111-2222-333344445555".
        /// </summary>
        private const string HostId_Validation_Regex = @"^(?<ModelName>[a-zA-Z0-9]+)-(?<HostGuid>[0-9A-Fa-f]{8}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{12})$";

        /// <summary>
        /// Values parsed from one body row; being a struct, it is copied into the list when added,
        /// and a fresh one is started for the next row.
        /// </summary>
        private struct CsvDeviceDataStruct
        {
            public string Hostname;
            public string MacAddress;
            public string HostId;
            public bool IsFromManualInput;
        }

        /// <summary>
        /// Set by ProcessHeader to the first of , ; | ^ seen outside quotes, or left null when the
        /// header has one column; when it is null, comparing a character with it is false, so only
        /// line breaks end cells.
        /// </summary>
        private char? m_CsvDelimiter;

        #endregion

        #region Members
        /// <summary>
        /// Singleton constructor.
        /// </summary>
        private ImportManager() 
        {
        }

        /// <summary>
        /// Gets or sets an anonymous function that provides a stream containing data to import.
        /// </summary>
        public static Func<Stream> StreamFactoryFunc { get; set; }

        /// <summary>
        /// Imports a device list from a stream provided by a function.
        /// </summary>
        /// <returns>An ImportResult containing the import status and the imported object.</returns>
        public async Task<ImportResult> ImportDeviceListFromStreamFactoryAsync()
        {
            // The device list starts empty, so the result carries a non-null list even when
            // nothing is imported.
            var importResult = new ImportResult()
            {
                ImportedDevice = new List<Device>()
            };

            var streamHeader = string.Empty;
            var streamContent = string.Empty;
            // With no function set, or an empty stream, header and body stay empty and the empty
            // result is returned.
            if (StreamFactoryFunc != null)
            {
                using (var stream = StreamFactoryFunc())
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        if (!streamReader.EndOfStream)
                        {
                            // ReadLineAsync drops the line terminator, so the header reaches
                            // ProcessHeader without it; everything after it becomes the body.
                            streamHeader = await streamReader.ReadLineAsync();
                            streamContent = await streamReader.ReadToEndAsync();
                        }
                    }
                }
            }
            
            // A stream holding only a header line yields an empty result without the header being
            // checked.
            if (!string.IsNullOrEmpty(streamHeader) && !string.IsNullOrEmpty(streamContent))
            {
                var headerNameToPositionDictionary = ProcessHeader(streamHeader);

                // A missing Hostname column throws here, before StreamFactoryFunc is cleared, so
                // the function stays set after this failure.
                if (!headerNameToPositionDictionary.ContainsKey(Hostname_Header))
                    throw new HostnameNotFoundException();

                var csvDeviceDataList = ProcessContent(headerNameToPositionDictionary, streamContent);

                foreach (var csvDeviceData in csvDeviceDataList)
                {
                    // An invalid MAC was already left null by ProcessContent, so a row with no
                    // hostname and only a bad MAC is counted as ignored.
                    if (!string.IsNullOrEmpty(csvDeviceData.Hostname) || !string.IsNullOrEmpty(csvDeviceData.MacAddress))
                    {
                        importResult.ImportedDevice.Add(new Device()
                        {
                            Hostname = csvDeviceData.Hostname,
                            MacAddress = MacAddressHelper.FormatMacAddress(csvDeviceData.MacAddress),
                            HostId = csvDeviceData.HostId,
                            IsFromManualInput = csvDeviceData.IsFromManualInput
                        });
                    }
                    else
                    {
                        importResult.RecordIgnoredCount++;
                    }
                }
            }

            // The function is cleared after a completed import, so it must be set again before the
            // next call.
            StreamFactoryFunc = null;

            return importResult;
        }

        #endregion

        #region Process
        /// <summary>
        /// Process header content of a CSV file.
        /// </summary>
        private Dictionary<string, int> ProcessHeader(string header)
        {
            var headerFields = new List<string>();
            var isEscaping = false;
            var headerTag = new StringBuilder();
            // Reset so each import detects its delimiter afresh.
            m_CsvDelimiter = null;

            for (int i = 0; i < header.Length; i++)
            {
                var currentCharacter = header[i];

                // In the header a doubled quote just closes and reopens quoting, so it adds no
                // character: "Host""name" reads as Hostname.
                if (!isEscaping && currentCharacter == EscapeChar)
                    isEscaping = true;
                else if (isEscaping && currentCharacter == EscapeChar)
                    isEscaping = false;
                else
                {
                    // Only the first candidate outside quotes becomes the delimiter; later
                    // different candidates stay in the text, so "Hostname;Mac Address,Host ID"
                    // gives the fields "Hostname" and "Mac Address,Host ID".
                    if (!isEscaping && !m_CsvDelimiter.HasValue && (currentCharacter == ',' || currentCharacter == ';' || currentCharacter == '|' || currentCharacter == '^'))
                    {
                        if (!m_CsvDelimiter.HasValue)
                            m_CsvDelimiter = currentCharacter;
                        headerFields.Add(headerTag.ToString().Trim());
                        headerTag = new StringBuilder();
                        continue;
                    }

                    if (!isEscaping && m_CsvDelimiter == currentCharacter)
                    {
                        headerFields.Add(headerTag.ToString().Trim());
                        headerTag = new StringBuilder();
                    }
                    else if (!isEscaping && (currentCharacter == CarriageReturn || currentCharacter == LineFeed))
                        break;
                    else
                    {
                        headerTag.Append(currentCharacter);
                    }
                }
            }

            // The last field is added only when non-empty, so a trailing delimiter adds no empty
            // field.
            if (headerTag.Length > 0)
                headerFields.Add(headerTag.ToString().Trim());

            var headerNameToIndexDictionary = new Dictionary<string, int>();
            for (int position = 0; position < headerFields.Count; position++)
            {
                // Names must match exactly, case included, after trimming; other columns are
                // dropped from the map but still occupy positions, and a repeated known name makes
                // Add throw ArgumentException.
                if (headerFields[position] == Hostname_Header || headerFields[position] == MacAddress_Header || headerFields[position] == HostId_Header || headerFields[position] == ManualInput_Header)
                {
                    headerNameToIndexDictionary.Add(headerFields[position], position);
                }
            }

            return headerNameToIndexDictionary;
        }

        /// <summary>
        /// Process content of a CSV file.
        /// </summary>
        private List<CsvDeviceDataStruct> ProcessContent(Dictionary<string, int> headerNameToPositionDictionary, string csv)
        {
            var csvDeviceDataList = new List<CsvDeviceDataStruct>();
            // Zero-based column of the current cell within the current row, matched against the
            // header positions.
            var index = 0;
            var isEscaping = false;
            // Whether the previous character was a line break, so that "\r\n" and blank lines do
            // not add extra empty records.
            var isPreviousCellACarriageReturnOrLineFeed = false;
            var csvTag = new StringBuilder();

            var csvDeviceData = new CsvDeviceDataStruct();
            
            for (int i = 0; i < csv.Length; i++)
            {
                var currentCharacter = csv[i];

                if (!isEscaping && currentCharacter == EscapeChar)
                    isEscaping = true;
                else if (isEscaping && currentCharacter == EscapeChar)
                {
                    // Inside quotes, a doubled quote is one literal quote and the second is
                    // skipped: "a""b" yields a"b.
                    if (i + 1 < csv.Length && csv[i + 1] == EscapeChar)
                    {
                        csvTag.Append(currentCharacter);
                        i++;
                    }
                    else
                    {
                        isEscaping = false;
                    }
                }
                else
                {
                    if (!isEscaping)
                    {
                        // Outside quotes, a delimiter or line break ends the current cell.
                        if (m_CsvDelimiter == currentCharacter || currentCharacter == CarriageReturn || currentCharacter == LineFeed)
                        {
                            // Empty cells leave the field at its default. Invalid MAC, host ID or
                            // Manual Input values are silently dropped, not rejected.
                            if (csvTag.Length > 0)
                            {
                                // A cell is stored only in the field whose header position equals
                                // its column. Manual Input is true only when bool.TryParse reads
                                // true, so any other text gives false.
                                if (headerNameToPositionDictionary.ContainsKey(Hostname_Header) && index == headerNameToPositionDictionary[Hostname_Header])
                                    csvDeviceData.Hostname = csvTag.ToString().Trim();
                                else if (headerNameToPositionDictionary.ContainsKey(MacAddress_Header) && index == headerNameToPositionDictionary[MacAddress_Header])
                                {
                                    var macAddress = csvTag.ToString().Trim();
                                    if (MacAddressValid(macAddress))
                                        csvDeviceData.MacAddress = macAddress;
                                }
                                else if (headerNameToPositionDictionary.ContainsKey(HostId_Header) && index == headerNameToPositionDictionary[HostId_Header])
                                {
                                    var hostId = csvTag.ToString().Trim();
                                    if (HostIdValid(hostId))
                                        csvDeviceData.HostId = hostId;
                                }
                                else if (headerNameToPositionDictionary.ContainsKey(ManualInput_Header) && index == headerNameToPositionDictionary[ManualInput_Header])
                                    csvDeviceData.IsFromManualInput = Boolean.TryParse(csvTag.ToString().Trim(), out var isFromManualInput) && isFromManualInput;
                            }

                            csvTag = new StringBuilder();

                            // A delimiter moves to the next column of the same row.
                            if (m_CsvDelimiter == currentCharacter)
                            {
                                index++;
                                isPreviousCellACarriageReturnOrLineFeed = currentCharacter == CarriageReturn || currentCharacter == LineFeed;
                                continue;
                            }

                            // A line break ends the row, but no record is added when the previous
                            // character was also a line break: in "a\r\nb" the \r adds the row
                            // holding a and the \n adds nothing.
                            if (!isPreviousCellACarriageReturnOrLineFeed)
                                csvDeviceDataList.Add(csvDeviceData);
                            csvDeviceData = new CsvDeviceDataStruct();
                            index = 0;

                            isPreviousCellACarriageReturnOrLineFeed = currentCharacter == CarriageReturn || currentCharacter == LineFeed;
                            continue;
                        }
                    }

                    csvTag.Append(currentCharacter);
                }

                // Also runs for quoted characters, so a line break inside quotes sets the flag
                // too.
                isPreviousCellACarriageReturnOrLineFeed = currentCharacter == CarriageReturn || currentCharacter == LineFeed;
            }

            // Flushes a last row not followed by a line break, using the same column matching as
            // above; when the body ends with a line break, that row was already added.
            if (!isPreviousCellACarriageReturnOrLineFeed)
            {
                if (csvTag.Length > 0)
                {
                    if (headerNameToPositionDictionary.ContainsKey(Hostname_Header) && index == headerNameToPositionDictionary[Hostname_Header])
                        csvDeviceData.Hostname = csvTag.ToString().Trim();
                    else if (headerNameToPositionDictionary.ContainsKey(MacAddress_Header) && index == headerNameToPositionDictionary[MacAddress_Header])
                    {
                        var macAddress = csvTag.ToString().Trim();
                        if (MacAddressValid(macAddress))
                            csvDeviceData.MacAddress = macAddress;
                    }
                    else if (headerNameToPositionDictionary.ContainsKey(HostId_Header) && index == headerNameToPositionDictionary[HostId_Header])
                    {
                        var hostId = csvTag.ToString().Trim();
                        if (HostIdValid(hostId))
                            csvDeviceData.HostId = hostId;
                    }
                    else if (headerNameToPositionDictionary.ContainsKey(ManualInput_Header) && index == headerNameToPositionDictionary[ManualInput_Header])
                        csvDeviceData.IsFromManualInput = Boolean.TryParse(csvTag.ToString().Trim(), out var isFromManualInput) && isFromManualInput;
                }
                csvDeviceDataList.Add(csvDeviceData);
            }

            return csvDeviceDataList;
        }

        /// <summary>
        /// An empty value counts as valid; any other value is checked by MacAddressHelper.
        /// </summary>
        private bool MacAddressValid(string macAddress)
        {
            return string.IsNullOrEmpty(macAddress) || MacAddressHelper.MacAddressValid(macAddress);
        }

        private bool HostIdValid(string hostId)
        {
            // The pattern is anchored at both ends, so extra text before or after a valid host ID
            // fails the match.
            return string.IsNullOrEmpty(hostId) || Regex.Match(hostId, HostId_Validation_Regex).Success;
        }
        #endregion
    }
}
