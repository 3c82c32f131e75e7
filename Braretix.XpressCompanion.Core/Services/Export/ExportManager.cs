/*
 * Writes a device-list CSV file and offers it as an email attachment, through one lazily created
 * shared instance. ExportDeviceListAsync first awaits the factory writing the file, then reopens
 * the same path for reading and passes that stream to the email compose task as a text/csv
 * attachment with a localized subject and message. The instance owns a single
 * DeviceListCsvFactory, and both the write and the read use its path property, so the file written
 * and the file attached are the same one.
 */
using MvvmCross.Plugins.File;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Plugins.Email;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.Services.Export
{
    /// <summary>
    /// Class to handle Exports from Xperess Companion document type to CSV specification.
    /// </summary>
    public class ExportManager
    {
        #region Private properties
        /// <summary>
        /// Single instance of ExportManager.
        /// </summary>
        private static ExportManager m_Instance;

        /// <summary>
        /// Lock object that guards the first creation of the instance in Instance.
        /// </summary>
        private static object m_SyncRoot = new object();

        /// <summary>
        /// Device list CSV builder.
        /// </summary>
        private DeviceListCsvFactory m_DeviceListCsvFactory;

        #endregion

        #region Members

        /// <summary>
        /// Singleton constructor.
        /// </summary>
        private ExportManager()
        {
            m_DeviceListCsvFactory = new DeviceListCsvFactory();
        }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static ExportManager Instance
        {
            get
            {
                // The outer null check skips the lock once the instance exists; the inner check
                // inside the lock stops two threads that both saw null from each creating an
                // instance.
                if (m_Instance == null)
                {
                    lock (m_SyncRoot)
                    {
                        if (m_Instance == null)
                            m_Instance = new ExportManager();
                    }
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// Exports the given collection of device to CSV.
        /// </summary>
        public async Task ExportDeviceListAsync(IEnumerable<Device> devices)
        {
            // This must finish before OpenRead below, because the factory deletes and rewrites the
            // file at the same path.
            await m_DeviceListCsvFactory.CreateDeviceListCsvFile(devices);

            using (var fileStream = Mvx.Resolve<MvxFileStoreBase>().OpenRead(m_DeviceListCsvFactory.CsvDeviceListPath))
            {
                var attachment = new EmailAttachment()
                {
                    Content = fileStream,
                    ContentType = "text/csv",
                    FileName = m_DeviceListCsvFactory.CsvDeviceListFileName
                };

                // The recipient list is empty, so no recipient is filled in; the attachment stream
                // is closed when the using block ends, right after this call returns.
                Mvx.Resolve<IMvxComposeEmailTaskEx>().ComposeEmail(new List<string>(), null, Mvx.Resolve<IResourceLoader>().GetString("export_mail_subject"), 
                                                                                              Mvx.Resolve<IResourceLoader>().GetString("export_mail_message"), false, 
                                                                                              new List<EmailAttachment> { attachment }, null);
            }
        }
        #endregion
    }
}
