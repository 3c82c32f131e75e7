/*
 * Shows one device chosen by id. Init stores the id from the navigation object. Start looks the
 * device up in ProjectManager, shows a CopyDevice result, throws if the id is missing, and
 * weak-subscribes to the device collection. When an entry with the same id is replaced or moved,
 * it is copied in again, and the Device setter refreshes every binding. SaveState and ReloadState
 * round-trip only the id.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using System.Collections.Specialized;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.Model.Extension;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using System.Linq;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Device detail view model:
    /// Display the information of the selected device
    /// </summary>
    public class DeviceDetailViewModel : BaseDeviceViewModel
    {
        /// <summary>
        /// Keeps the weak subscription token referenced, so the collection handler stays attached
        /// while this view model lives.
        /// </summary>
        private MvxNotifyCollectionChangedEventSubscription m_ModelCollectionChangedSubscriptionToken;

        /// <summary>
        /// Filled by Init, or by ReloadState through Init, before Start reads it.
        /// </summary>
        private int m_DeviceIdToRetrieve;

        #region Init

        public void Init(DeviceDetailNavObject navObject)
        {
            // Only the id is kept. The device is resolved later, in Start.
            m_DeviceIdToRetrieve = navObject.Id;
        }

        #endregion

        #region NavigationObject

        public class DeviceDetailNavObject
        {
            public int Id {
                get;
                set;
            }
        }
        #endregion

        #region MvxViewModelOverride

        /// <summary>
        /// Start
        /// </summary>
        public override void Start()
        {
            base.Start();
            // The id lookup happens here rather than in Init. An id saved in an earlier session is
            // therefore checked against the current device list.
            Device = ProjectManager.Instance.Devices.FirstOrDefault(d => d.Id == m_DeviceIdToRetrieve).CopyDevice();
            if (Device == null)
            {
                // Raised when no device has the requested id, so the screen never shows a null
                // device.
                throw new ArgumentNullException("DeviceDetailNavObject", string.Format("Unable to resolve device with id {0}", m_DeviceIdToRetrieve));
            }
            // The subscription is made after Device is set, so the handler can always compare
            // against a non-null Device.
            m_ModelCollectionChangedSubscriptionToken = ProjectManager.Instance.Devices.WeakSubscribe(this.HandleModelDevicesChanged);
        }

        public void ReloadState(DeviceDetailNavObject savedState)
        {
            Init(savedState);
        }

        public DeviceDetailNavObject SaveState()
        {
            var navObj = new DeviceDetailNavObject();
            // Reads Device.Id, not the field set by Init, so this needs Start to have run.
            navObj.Id = Device.Id;

            return navObj;
        }
        #endregion
        #region Event Handlers

        void HandleModelDevicesChanged (object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            switch (eventArgs.Action)
            {
                // Only Replace and Move are handled. Add, Remove and Reset leave the shown device
                // unchanged.
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    foreach (var device in eventArgs.NewItems)
                    {
                        // Matching is by id, since the replaced item is a new instance; as in
                        // Start, a copy is shown.
                        if (Device.Id == ((Device)device).Id)
                        {
                            this.Device = ((Device)device).CopyDevice();
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
