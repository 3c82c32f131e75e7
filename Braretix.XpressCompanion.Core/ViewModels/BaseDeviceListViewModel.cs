/*
 * Holds what the device list view models share. It keeps resource keys for the duplicate-device
 * and clear-list alerts, a regex that splits a scanned barcode into host id parts and a MAC
 * address, a completeness filter flag that subclasses override, and message keys. Its one command
 * asks the user to confirm, then empties the device list through the ProjectManager singleton.
 */
using System;
using Acr.UserDialogs;
using MvvmCross.Platform;
using Braretix.XpressCompanion.Core.ViewModels.Messaging;
using MvvmCross.Platform.WeakSubscription;
using Braretix.XpressCompanion.Core.Model;
using MvvmCross.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using System.Windows.Input;
using Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Base device list view model: code shared between the complete and incomplete device lists
    /// </summary>
    public abstract class BaseDeviceListViewModel : BaseMessageableViewModel
    {
        /// <summary>
        /// Resource keys for the four texts of a confirmation alert about a duplicate hostname:
        /// title, message, cancel and ok.
        /// </summary>
        protected const string Resource_DuplicateDeviceAlert_Hostname_Title = "duplicatedevicealert_hostname_title";
        protected const string Resource_DuplicateDeviceAlert_Hostname_Message = "duplicatedevicealert_hostname_message";
        protected const string Resource_DuplicateDeviceAlert_Hostname_Cancel = "duplicatedevicealert_hostname_cancel";
        protected const string Resource_DuplicateDeviceAlert_Hostname_Ok = "duplicatedevicealert_hostname_ok";

        /// <summary>
        /// Resource keys for the same four alert texts, used when the MAC address is the duplicate.
        /// </summary>
        protected const string Resource_DuplicateDeviceAlert_MacAddress_Title = "duplicatedevicealert_macaddress_title";
        protected const string Resource_DuplicateDeviceAlert_MacAddress_Message = "duplicatedevicealert_macaddress_message";
        protected const string Resource_DuplicateDeviceAlert_MacAddress_Cancel = "duplicatedevicealert_macaddress_cancel";
        protected const string Resource_DuplicateDeviceAlert_MacAddress_Ok = "duplicatedevicealert_macaddress_ok";

        /// <summary>
        /// Resource keys for the clear-list confirmation that the ClearDeviceList command builds.
        /// </summary>
        protected const string Resource_ClearDeviceList_Title = "cleardevicelistalert_title";
        protected const string Resource_ClearDeviceList_Message = "cleardevicelistalert_message";
        protected const string Resource_ClearDeviceList_Cancel = "cleardevicelistalert_cancel";
        protected const string Resource_ClearDeviceList_Ok = "cleardevicelistalert_ok";

        /// <summary>
        /// Pattern of a scanned barcode value: device host id and MAC address
        /// </summary>
        protected static readonly string BarcodeValuePattern = "^(?<Device>(?<HostIdName>[a-zA-Z0-9]+)-(?<HostIdGuid>[0-9A-Fa-f]{8}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{12})) MAC:(?<MacAddress>[0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2})$";

        #region Properties

        /// <summary>
        /// If the list displays the complete devices
        /// </summary>
        public virtual bool FilterOnIsComplete { get; set; } = true;

        /// <summary>
        /// Edit device message key
        /// </summary>
        protected Guid EditDeviceMessageKey { get; set; }

        /// <summary>
        /// Edit device hostname message key
        /// </summary>
        protected Guid EditDeviceHostnameMessageKey { get; set; }
        #endregion

        #region Commands

        /// <summary>
        /// ClearDeviceList MvxCommand
        /// </summary>
        public ICommand ClearDeviceList
        {
            // Each read of this getter returns a new MvxCommand instance. The command holds no
            // state.
            get
            {
                return
                    new MvxCommand(async () =>
                    {
                        // Every alert text is fetched from IResourceLoader by key when the command
                        // runs, so the current localization is used.
                        var clearDeviceListAlertOptions = new ConfirmConfig()
                        {
                            Title = Mvx.Resolve<IResourceLoader>().GetString(Resource_ClearDeviceList_Title),
                            Message = Mvx.Resolve<IResourceLoader>().GetString(Resource_ClearDeviceList_Message),
                            CancelText = Mvx.Resolve<IResourceLoader>().GetString(Resource_ClearDeviceList_Cancel),
                            OkText = Mvx.Resolve<IResourceLoader>().GetString(Resource_ClearDeviceList_Ok)
                        };
                        // ConfirmAsync returns true only when the user taps the ok button. Cancel
                        // or dismiss leaves the list unchanged.
                        var deviceListCleared = await Mvx.Resolve<IUserDialogs>().ConfirmAsync(clearDeviceListAlertOptions);
                        if (deviceListCleared)
                        {
                            // The clear is awaited inside the command's async lambda, so the
                            // command returns before the clear finishes.
                            await ProjectManager.Instance.ClearDevicesAsync();
                        }
                    });
            }
        }
        #endregion
    }
}
