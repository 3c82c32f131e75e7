/*
 * Presents the project's devices as summary view models filtered by completeness, and lets the
 * user add or finish devices by barcode scan or manual entry. Scans and edits open editor view
 * models, each tagged with a fresh Guid key. The editors reply through messenger messages, which
 * OnMessageReceived routes by type and key to UpsertDeviceAsync; that method adds or modifies the
 * device in ProjectManager.Instance. Devices is not changed directly after an edit: a weak
 * subscription to ProjectManager.Instance.Devices copies adds, replacements, removals and resets
 * into the filtered list on the main thread. Start sets up the EditDeviceMessage and collection
 * subscriptions, so it must run before any edit replies arrive.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Platform.WeakSubscription;
using System.Collections.Specialized;
using System.Collections.Generic;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using MvvmCross.Platform;
using Acr.UserDialogs;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Braretix.XpressCompanion.Core.Model.Exceptions;
using Braretix.XpressCompanion.Core.Helpers;
using System.Text.RegularExpressions;
using Braretix.XpressCompanion.Plugins.Shared.Logging;
using Braretix.XpressCompanion.Plugins.BarcodeScanner;
using Braretix.XpressCompanion.Core.Model.Extension;
using Braretix.XpressCompanion.Core.Model;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    public class DeviceListViewModel : BaseDeviceListViewModel
    {
        /// <summary>
        /// The bound list of summaries that pass the current filter. The filter commands and a
        /// Reset replace it whole; ProjectManagerDevicesChanged edits it in place otherwise.
        /// SetProperty raises a change notification, so bound views pick up a replaced collection.
        /// </summary>
        public ObservableCollection<DeviceSummaryViewModel> Devices
        {
            get => m_Devices;

            set => SetProperty(ref m_Devices, value);
        }

        public IMvxCommand AddController
        {
            // Each read builds a new command. It scans with no device id, so the scanned data is
            // treated as a new device. An ArgumentException for a barcode that doesn't match, like
            // any other escaping exception, is logged rather than shown.
            get => new MvxCommand(async () =>
            {
                try
                {
                    await ScanDeviceAsync();
                }
                catch (Exception ex)
                {
                    LogManager.Error(this, ex);
                }
            });
        }

        public ICommand ShowDetailedDeviceInfo
        {
            // Routes by how far the device is set up. Complete devices open the detail page.
            // Incomplete devices without a hostname go to the hostname editor with CopyDevice of
            // the stored device. The rest are rescanned to fill in barcode data for that id.
            get => new MvxCommand<DeviceSummaryViewModel>(async (vm) =>
            {
                if (vm.IsComplete)
                {
                    ShowViewModel<DeviceDetailViewModel>(new DeviceDetailViewModel.DeviceDetailNavObject { Id = vm.Id });
                }
                else
                {
                    if (string.IsNullOrEmpty(vm.Hostname))
                    {
                        EditDeviceHostname(ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == vm.Id).CopyDevice());
                    }
                    else
                    {
                        // Logged as in AddController: an async lambda in a command has no caller
                        // to observe its exceptions.
                        try
                        {
                            await ScanDeviceAsync(vm.Id);
                        }
                        catch (Exception ex)
                        {
                            LogManager.Error(this, ex);
                        }
                    }
                }
            });
        }

        public ICommand FilterDeviceListOnPartialCommand
        {
            get => new MvxCommand(() =>
            {
                // The flag must be set before rebuilding, because both GetFilteredDeviceList and
                // the change handler read it.
                FilterOnIsComplete = false;
                Devices = GetFilteredDeviceList();
            });
        }

        public ICommand FilterDeviceListOnCompleteCommand
        {
            get => new MvxCommand(() =>
            {
                FilterOnIsComplete = true;
                Devices = GetFilteredDeviceList();
            });
        }

        public DeviceListViewModel()
        {
            // Gives bindings an empty collection until Start fills it.
            m_Devices = new ObservableCollection<DeviceSummaryViewModel>();
        }

        /// <summary>
        /// Takes nothing from navigation; ReloadState and SaveState pass an empty nav object, so
        /// none of this view's state is restored.
        /// </summary>
        public void Init(ScannedDeviceListNavObject navObject)
        {
        }

        public override void Start()
        {
            base.Start();

            Devices = GetFilteredDeviceList();

            // A permanent subscription: every manual-entry editor replies with EditDeviceMessage,
            // and OnMessageReceived filters the replies by key.
            SubcribeToMessage<EditDeviceMessage>(false);

            // The token is kept in a field so the weak subscription stays referenced for the life
            // of this view model. The handler then sees every add, remove, replace, move and reset
            // in the project's device list.
            m_ProjectManagerDevicesChangedSubscriptionToken = ProjectManager.Instance.Devices.WeakSubscribe(ProjectManagerDevicesChanged);
        }

        public void ReloadState(ScannedDeviceListNavObject savedState)
        {
            Init(savedState);
        }

        public ScannedDeviceListNavObject SaveState()
        {
            return new ScannedDeviceListNavObject { };
        }

        /// <summary>
        /// This is async void because the base declares a void handler. A message whose key differs
        /// from the latest Guid handed to an editor is dropped, so a reply from an abandoned editor
        /// can't change a device.
        /// </summary>
        protected override async void OnMessageReceived<TMessage>(TMessage message)
        {
            if (message is EditDeviceMessage &&
                message.Key == EditDeviceMessageKey)
            {
                await ProcessEditDeviceMessageAsync(message as EditDeviceMessage);
            }
            else if (message is EditHostnameMessage &&
                message.Key == EditDeviceHostnameMessageKey)
            {
                await ProcessEditHostnameMessageAsync(message as EditHostnameMessage);
            }
        }

        private async Task<Plugins.BarcodeScanner.BarcodeScanResponse> ScanDeviceAsync()
        {
            return await ScanDeviceAsync(null);
        }

        /// <summary>
        /// A null deviceId means a new device; otherwise the scan or manual input completes the
        /// device with that id. An empty value that is not a manual-input request does nothing, and
        /// the scanner response is returned either way.
        /// </summary>
        private async Task<Plugins.BarcodeScanner.BarcodeScanResponse> ScanDeviceAsync(int? deviceId)
        {
            // The scanner gets BarcodeValuePattern and a localized manual-input label. An empty
            // barcodeValue with manualInputRequested set leads to the manual editor below.
            var barcodeResponse = await Mvx.Resolve<IBarcodeScanner>().ScanAsync(BarcodeValuePattern, Mvx.Resolve<IResourceLoader>().GetString("barcode_manualinput"));
            if (!string.IsNullOrEmpty(barcodeResponse.barcodeValue))
            {
                try
                {
                    var device = GetDeviceFromBarcode(barcodeResponse.barcodeValue);

                    if (!deviceId.HasValue)
                    {
                        // For a new device, the hostname editor gets the last say before the
                        // device is added.
                        EditDeviceHostname(device);
                    }
                    else
                    {
                        // For an existing device, only MacAddress and HostId come from the barcode
                        // and the stored hostname is kept. IsFromManualInput and ScanDate mark the
                        // data as scanned.
                        var editedDevice = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == deviceId.Value).CopyDevice();
                        editedDevice.MacAddress = device.MacAddress;
                        editedDevice.HostId = device.HostId;
                        editedDevice.IsFromManualInput = false;
                        editedDevice.ScanDate = DateTimeOffset.Now;
                        await UpsertDeviceAsync(editedDevice);
                    }
                }
                catch (DuplicateDeviceMacAddressException ex)
                {
                    // GetDeviceFromBarcode raises this when the scanned MAC is already in the
                    // project; confirming opens that device instead of adding a second one.
                    var duplicateDeviceAlertOptions = new ConfirmConfig
                    {
                        Title = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Title),
                        Message = string.Format(Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Message), ex.MacAddress),
                        CancelText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Cancel),
                        OkText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Ok)
                    };
                    if (await Mvx.Resolve<IUserDialogs>().ConfirmAsync(duplicateDeviceAlertOptions))
                    {
                        ShowViewModel<DeviceDetailViewModel>(new DeviceDetailViewModel.DeviceDetailNavObject
                        {
                            Id = ex.Id
                        });
                    }
                }
            }
            else if (barcodeResponse.manualInputRequested)
            {
                if (!deviceId.HasValue)
                {
                    // A fresh key per editor, so that only the reply from the editor opened here
                    // is accepted.
                    EditDeviceMessageKey = Guid.NewGuid();
                    // The hostname suggestion from GetIncrementedHostname(string.Empty) is empty
                    // when the list is empty, or when its last device has a MAC and an empty or
                    // default hostname.
                    ShowViewModel<EditDeviceViewModel>(new EditDeviceViewModel.EditDeviceNavObject
                    {
                        Key = EditDeviceMessageKey,
                        Title = Mvx.Resolve<IResourceLoader>().GetString("deviceinfoedit_title"),
                        Description = Mvx.Resolve<IResourceLoader>().GetString("deviceinfoedit_description"),
                        Hostname = GetIncrementedHostname(string.Empty)
                    });
                }
                else
                {
                    // Pre-fills every field from the stored device and passes its Id, which
                    // ProcessEditDeviceMessageAsync copies onto the rebuilt device.
                    var device = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == deviceId.Value).CopyDevice();
                    EditDeviceMessageKey = Guid.NewGuid();
                    ShowViewModel<EditDeviceViewModel>(new EditDeviceViewModel.EditDeviceNavObject
                    {
                        Key = EditDeviceMessageKey,
                        Title = Mvx.Resolve<IResourceLoader>().GetString("deviceinfoedit_title"),
                        Description = Mvx.Resolve<IResourceLoader>().GetString("deviceinfoedit_description"),
                        Id = device.Id,
                        Hostname = device.Hostname,
                        MacAddress = device.MacAddress,
                        HostId = device.HostId
                    });
                }
            }
            return barcodeResponse;
        }

        /// <summary>
        /// Reads the named groups Device and MacAddress from BarcodeValuePattern. It throws
        /// ArgumentException when the pattern doesn't match, and DuplicateDeviceMacAddressException
        /// when a project device already has a MAC that MacAddressHelper finds identical.
        /// </summary>
        private Device GetDeviceFromBarcode(string barcodeContent)
        {
            var regex = new Regex(BarcodeValuePattern);
            var matchResult = regex.Match(barcodeContent);
            if (!matchResult.Success)
            {
                throw new ArgumentException("Invalid barcode content value.", nameof(barcodeContent));
            }

            var hostId = matchResult.Groups["Device"].Value;
            var macAddress = matchResult.Groups["MacAddress"].Value;

            var existingDevice = ProjectManager.Instance.Devices.FirstOrDefault(d => MacAddressHelper.MacAddressIdentical(d.MacAddress, macAddress));
            if (existingDevice != null)
            {
                throw new DuplicateDeviceMacAddressException(existingDevice.Id, existingDevice.Hostname, existingDevice.MacAddress, existingDevice.HostId);
            }

            // Starts from the device's default hostname. When the last project device has no MAC
            // or was renamed, it continues that device's numbering instead.
            var device = new Device(macAddress, false) { HostId = hostId };
            device.Hostname = device.GetDefaultHostname();
            var hostname = GetIncrementedHostname(device.Hostname);
            if (!string.IsNullOrEmpty(hostname))
            {
                device.Hostname = hostname;
            }

            return device;
        }

        /// <summary>
        /// Suggests a hostname by continuing the numbering of the last device in the list. This
        /// applies only when that device has no MAC, or has a hostname other than its default.
        /// Otherwise defaultHostname comes back unchanged, as it also does for an empty list.
        /// </summary>
        private string GetIncrementedHostname(string defaultHostname)
        {
            var hostname = defaultHostname;
            var devices = ProjectManager.Instance.Devices;
            if (devices.Any())
            {
                var latestDevice = devices.LastOrDefault().CopyDevice();
                if (string.IsNullOrEmpty(latestDevice.MacAddress) ||
                    (!string.IsNullOrEmpty(latestDevice.Hostname) && latestDevice.Hostname != latestDevice.GetDefaultHostname()))
                {
                    // RightToLeft with $ finds the trailing run of digits, so Matches[0] is the
                    // run at the end and Replace with count 1 touches only that run.
                    var regex = new Regex("\\d+$", RegexOptions.RightToLeft);
                    var matchCollection = regex.Matches(latestDevice.Hostname);
                    if (matchCollection.Count >= 1)
                    {
                        var value = matchCollection[0].Value;
                        // Zero-padding to the old length keeps the width: Ctrl-007 gives 7+1=8,
                        // formatted D3, so Ctrl-008. Ctrl-99 gives 100, which D2 does not shorten,
                        // so Ctrl-100.
                        var newDeviceValue = int.Parse(value) + 1;
                        var newValue = string.Format("{0:D" + value.Length + "}", newDeviceValue);
                        hostname = regex.Replace(latestDevice.Hostname, newValue, 1);
                    }
                    else
                    {
                        // With no trailing digits, a three-digit counter is appended: Lobby
                        // becomes Lobby001, the string 00 followed by the number 1.
                        hostname = latestDevice.Hostname + "00" + 1;
                    }
                }
            }

            return hostname;
        }

        /// <summary>
        /// Stores the device and subscribes single-use to EditHostnameMessage before opening the
        /// editor, so the reply can't arrive unheard. The subscription ends with the first
        /// EditHostnameMessage of any key. Only one pending device is tracked, so a second call
        /// replaces the first.
        /// </summary>
        private void EditDeviceHostname(Device device)
        {
            m_EditedDevice = device;
            SubcribeToMessage<EditHostnameMessage>(true);
            EditDeviceHostnameMessageKey = Guid.NewGuid();
            ShowViewModel<EditHostnameViewModel>(new EditHostnameViewModel.EditHostnameNavObject
            {
                Key = EditDeviceHostnameMessageKey,
                Title = Mvx.Resolve<IResourceLoader>().GetString("edit_hostname_title"),
                Description = Mvx.Resolve<IResourceLoader>().GetString("edit_hostname_description"),
                Hostname = m_EditedDevice.Hostname
            });
        }

        /// <summary>
        /// Chooses add or modify by HasId. A rejection for a duplicate hostname or MAC becomes a
        /// confirm dialog whose OK opens the conflicting device. Any other exception is logged and
        /// swallowed, so callers never see a failure. The visible list changes only through
        /// ProjectManagerDevicesChanged.
        /// </summary>
        private async Task UpsertDeviceAsync(Device device)
        {
            try
            {
                if (device.HasId)
                {
                    await ProjectManager.Instance.ModifyDeviceAsync(device);
                }
                else
                {
                    await ProjectManager.Instance.AddDeviceAsync(device);
                }
            }
            catch (DuplicateDeviceHostnameException ex)
            {
                var duplicateDeviceAlertOptions = new ConfirmConfig
                {
                    Title = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_Hostname_Title),
                    Message = string.Format(Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_Hostname_Message), ex.Hostname),
                    CancelText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_Hostname_Cancel),
                    OkText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_Hostname_Ok)
                };
                if (await Mvx.Resolve<IUserDialogs>().ConfirmAsync(duplicateDeviceAlertOptions))
                {
                    ShowViewModel<DeviceDetailViewModel>(new DeviceDetailViewModel.DeviceDetailNavObject
                    {
                        Id = ex.Id
                    });
                }
            }
            catch (DuplicateDeviceMacAddressException ex)
            {
                var duplicateDeviceAlertOptions = new ConfirmConfig
                {
                    Title = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Title),
                    Message = string.Format(Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Message), ex.MacAddress),
                    CancelText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Cancel),
                    OkText = Mvx.Resolve<IResourceLoader>().GetString(Resource_DuplicateDeviceAlert_MacAddress_Ok)
                };
                if (await Mvx.Resolve<IUserDialogs>().ConfirmAsync(duplicateDeviceAlertOptions))
                {
                    ShowViewModel<DeviceDetailViewModel>(new DeviceDetailViewModel.DeviceDetailNavObject
                    {
                        Id = ex.Id
                    });
                }
            }
            catch (Exception ex)
            {
                LogManager.Error(this, ex);
            }
        }

        /// <summary>
        /// Builds a new collection on each call. It wraps each project device and keeps those whose
        /// IsComplete equals FilterOnIsComplete, in the order of ProjectManager.Instance.Devices.
        /// </summary>
        private ObservableCollection<DeviceSummaryViewModel> GetFilteredDeviceList()
        {
            return new ObservableCollection<DeviceSummaryViewModel>(ProjectManager.Instance.Devices.Select(d => new DeviceSummaryViewModel(d)).Where(vm => vm.IsComplete == FilterOnIsComplete));
        }

        private async Task ProcessEditDeviceMessageAsync(EditDeviceMessage message)
        {
            if (message.Key == EditDeviceMessageKey)
            {
                // Rebuilt from the editor's data with true as the second constructor argument,
                // where the barcode path passes false.
                var device = new Model.Device(message.Value.MacAddress, true)
                {
                    Id = message.Value.Id,
                    Hostname = message.Value.Hostname,
                    HostId = message.Value.HostId
                };

                await UpsertDeviceAsync(device);
            }
        }

        private async Task ProcessEditHostnameMessageAsync(EditHostnameMessage message)
        {
            if (message.Key == EditDeviceHostnameMessageKey)
            {
                // EditDeviceHostname set m_EditedDevice before the editor opened. Its HasId
                // decides in UpsertDeviceAsync whether this adds a scanned device or modifies an
                // existing one.
                m_EditedDevice.Hostname = message.Value;
                await UpsertDeviceAsync(m_EditedDevice);
            }
        }

        private void ProjectManagerDevicesChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // Runs on the main thread because Devices is bound to the UI, while the change event
            // may be raised on another thread.
            InvokeOnMainThread(() =>
            {
                switch (eventArgs.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (var item in eventArgs.NewItems)
                        {
                            var vm = new DeviceSummaryViewModel((Device) item);
                            if (vm.IsComplete == FilterOnIsComplete)
                            {
                                Devices.Add(vm);
                            }
                        }
                        break;

                    // A changed device may cross the filter. Summaries that no longer match are
                    // removed; if none is shown, Remove gets null and does nothing. Matching ones
                    // are updated in place or added. Move is handled the same way, so it never
                    // reorders Devices.
                    case NotifyCollectionChangedAction.Replace:
                    case NotifyCollectionChangedAction.Move:
                        foreach (Device device in eventArgs.NewItems)
                        {
                            var vm = new DeviceSummaryViewModel(device);
                            if (vm.IsComplete != FilterOnIsComplete)
                            {
                                Devices.Remove(Devices.FirstOrDefault(d => d.Id == device.Id)); 
                            }
                            else
                            {
                                if (Devices.FirstOrDefault(d => d.Id == device.Id) != null)
                                {
                                    Devices.FirstOrDefault(d => d.Id == device.Id).UpdateDeviceSummaryViewModelWithDevice(device);
                                }
                                else
                                {
                                    Devices.Add(vm);
                                }
                            }
                        }
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        // Removal is by Id; a device hidden by the filter yields null, which
                        // Remove ignores.
                        foreach (Device device in eventArgs.OldItems)
                        {
                            Devices.Remove(Devices.FirstOrDefault(d => d.Id == device.Id));
                        }
                        break;

                    case NotifyCollectionChangedAction.Reset:
                        // A Reset carries no item lists, so the whole filtered list is rebuilt.
                        Devices = GetFilteredDeviceList();
                        break;
                }
            });
        }

        /// <summary>
        /// The device waiting for its hostname reply.
        /// </summary>
        private Device m_EditedDevice;
        private MvxNotifyCollectionChangedEventSubscription m_ProjectManagerDevicesChangedSubscriptionToken;
        private ObservableCollection<DeviceSummaryViewModel> m_Devices;

        /// <summary>
        /// An empty nav object, since the list takes no navigation parameters.
        /// </summary>
        public class ScannedDeviceListNavObject
        {
            public ScannedDeviceListNavObject() { }
        }
    }
}
