/*
 * Exposes one Device to bindings and edits it through editor screens. Every public property reads
 * the current Device, and assigning Device raises change notifications for all of them. Each edit
 * command creates a fresh key, subscribes to the matching edit message and opens the editor with
 * that key. OnMessageReceived sends each reply to a handler by type. The handler applies the value
 * only when the key matches, by changing a CopyDevice result of the stored device and passing it
 * to ProjectManager.ModifyDeviceAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.Model.Extension;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Braretix.XpressCompanion.Core.ViewModels.Messaging;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using Braretix.XpressCompanion.Plugins.Shared.Logging;
using Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Base device view model
    /// </summary>
    public abstract class BaseDeviceViewModel : BaseMessageableViewModel
    {
        /// <summary>
        /// Backing field for Device. Subclasses assign it through the Device setter, so
        /// notifications are raised.
        /// </summary>
        private Device m_Device;

        /// <summary>
        /// Device
        /// </summary>
        protected Device Device
        {
            get { return m_Device; }
            set
            {
                // Every public property below is derived from this field, so one "all properties"
                // notification refreshes every binding at once.
                m_Device = value;
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get
            {
                // This and the properties that follow dereference Device. They throw if a binding
                // reads them before a subclass has set Device.
                return this.Device.Id;
            }
        }

        /// <summary>
        /// Hostname
        /// </summary>
        public string Hostname
        {
            get
            {
                return this.Device.Hostname;
            }
        }

        /// <summary>
        /// MACADdress
        /// </summary>
        public string MacAddress
        {
            get
            {
                return this.Device.MacAddress;
            }
        }

        /// <summary>
        /// Host Id
        /// </summary>
        public string HostId
        {
            get 
            {
                return this.Device.HostId;
            }
        }

        /// <summary>
        /// Model name
        /// </summary>
        public string ModelName
        {
            get
            {
                return this.Device.ModelName;
            }
        }

        /// <summary>
        /// If the device information has been added manually
        /// </summary>
        public bool IsFromManualInput
        {
            get
            {
                return this.Device.IsFromManualInput;
            }
        }

        /// <summary>
        /// If the device is completed
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return this.Device.IsComplete;
            }
        }

        /// <summary>
        /// Keys of the most recent edit session of each kind. Each stays Guid.Empty until its
        /// command runs, and a reply carrying any other key is ignored.
        /// </summary>
        private Guid EditHostnameKey { get; set; }
        private Guid EditMacAddressKey { get; set; }
        private Guid EditHostIdKey { get; set; }

        /// <summary>
        /// EditHostname MvxCommand
        /// </summary>
        public ICommand EditHostname
        {
            get
            {
                return
                    new MvxCommand(() =>
                    {
                        // A new key each time means a reply from an earlier editor session no
                        // longer matches and is dropped.
                        EditHostnameKey = Guid.NewGuid();
                        SubcribeToMessage<EditHostnameMessage>(true);
                        // The editor receives the key with the current value and returns it in an
                        // EditHostnameMessage. ProcessMessageReceived compares that key against
                        // EditHostnameKey.
                        ShowViewModel<EditHostnameViewModel> (new EditHostnameViewModel.EditHostnameNavObject()
                            {
                                Key = EditHostnameKey,
                                Title = Mvx.Resolve<IResourceLoader>().GetString("edit_hostname_title"),
                                Description = Mvx.Resolve<IResourceLoader>().GetString("edit_hostname_description"),
                                Hostname = this.Hostname
                            }
                        );
                    });
            }
        }

        /// <summary>
        /// EditMacAddress MvxCommand
        /// </summary>
        public ICommand EditMacAddress
        {
            get
            {
                return
                    new MvxCommand(() =>
                        {
                            // The MAC address can be edited only for devices entered by hand. For
                            // other devices the tap does nothing.
                            if (IsFromManualInput)
                            {
                                EditMacAddressKey = Guid.NewGuid();
                                SubcribeToMessage<EditMacAddressMessage>(true);
                                ShowViewModel<EditMacAddressViewModel>(new EditMacAddressViewModel.EditMacAddressNavObject()
                                    {
                                        Key = EditMacAddressKey,
                                        Title = Mvx.Resolve<IResourceLoader>().GetString("edit_macaddress_title"),
                                        Description = Mvx.Resolve<IResourceLoader>().GetString("edit_macaddress_description"),
                                        MacAddress = this.MacAddress
                                    }
                                );
                            }
                        });
            }
        }

        /// <summary>
        /// EditHostId MvxCommand
        /// </summary>
        public ICommand EditHostId
        {
            get
            {
                return
                    new MvxCommand(() =>
                        {
                            // The host id follows the same rule: it can be edited only when
                            // IsFromManualInput is true.
                            if (IsFromManualInput)
                            {
                                EditHostIdKey = Guid.NewGuid();
                                SubcribeToMessage<EditHostIdMessage>(true);
                                ShowViewModel<EditHostIdViewModel>(new EditHostIdViewModel.EditHostIdNavObject()
                                    {
                                        Key = EditHostIdKey,
                                        Title = Mvx.Resolve<IResourceLoader>().GetString("edit_hostid_title"),
                                        Description = Mvx.Resolve<IResourceLoader>().GetString("edit_hostid_description"),
                                        HostId = this.HostId
                                    }
                                );
                            }
                        });
            }
        }

        /// <summary>
        /// Delete device MvxCommand
        /// </summary>
        public ICommand DeleteDevice
        {
            get
            {
                return
                    new MvxCommand(async () =>
                    {
                        // The removal is awaited before Close, so this screen closes only after
                        // ProjectManager has processed the delete.
                        await ProjectManager.Instance.RemoveDeviceAsync(this.Device);
                        Close(this);
                    });
            }
        }
        #region Messages processing

        /// <summary>
        /// Each check is a type test, so a message runs at most one handler. Message types other
        /// than these three are ignored. The method is async void, so exceptions from the handlers
        /// are not returned to the caller.
        /// </summary>
        protected async override void OnMessageReceived<TMessage>(TMessage message)
        {
            if (message is EditHostnameMessage)
            {
                await this.ProcessMessageReceived(message as EditHostnameMessage);
            }
            if (message is EditMacAddressMessage)
            {
                await this.ProcessMessageReceived(message as EditMacAddressMessage);
            }
            if (message is EditHostIdMessage)
            {
                await this.ProcessMessageReceived(message as EditHostIdMessage);
            }
        }

        async Task ProcessMessageReceived(EditHostnameMessage message)
        {
            if (message.Key == EditHostnameKey)
            {
                // The device is fetched again from ProjectManager by id instead of using
                // this.Device. The result of CopyDevice is what gets changed and passed to
                // ModifyDeviceAsync, and a null result skips the update.
                var device = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == this.Device.Id).CopyDevice();
                if (device != null)
                {
                    device.Hostname = message.Value;
                    await ProjectManager.Instance.ModifyDeviceAsync(device);
                }
            }
        }

        async Task ProcessMessageReceived(EditMacAddressMessage message)
        {
            if (message.Key == EditMacAddressKey)
            {
                // Same lookup by id as for the hostname. Only MacAddress is changed before the
                // modify call.
                var device = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == this.Device.Id).CopyDevice();
                if (device != null)
                {
                    device.MacAddress = message.Value;
                    await ProjectManager.Instance.ModifyDeviceAsync(device);
                }
            }
        }

        async Task ProcessMessageReceived(EditHostIdMessage message)
        {
            if (message.Key == EditHostIdKey)
            {
                // Same lookup by id. Only HostId is changed before the modify call.
                var device = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == this.Device.Id).CopyDevice();
                if (device != null)
                {
                    device.HostId = message.Value;
                    await ProjectManager.Instance.ModifyDeviceAsync(device);
                }
            }
        }
        #endregion
    }
}
