/*
 * Drives the navigation menu. It offers commands that open the device list or the about screen, a
 * command that exports the device list through ProjectManager, and a completeness score.
 * DeviceCompleteScore is computed on every read from the shared device collection. After Start, a
 * weak subscription raises a change for it on any collection change, so bindings recompute the
 * text.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using Braretix.XpressCompanion.Core.Model;
using  Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Core.ViewModels
{
    /// <summary>
    /// Menu view model:
    /// Display the menu allowing to navigate through the application
    /// </summary>
    public class MenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the token so the weak subscription made in Start stays attached while this view
        /// model lives.
        /// </summary>
        private MvxNotifyCollectionChangedEventSubscription m_ModelCollectionChangedSubscriptionToken;
        /// <summary>
        /// Device complete score
        /// </summary>
        public string DeviceCompleteScore
        {
            get
            {
                // Counts the complete devices, then the total. For example, 3 complete out of 5
                // gives "3/5", and an empty list gives "0/0".
                return string.Format("{0}/{1}", ProjectManager.Instance.Devices.Count(d => d.IsComplete), ProjectManager.Instance.Devices.Count);
            }
        }

        /// <summary>
        /// NavigateToScannedDeviceList MvxCommand
        /// </summary>
        public ICommand NavigateToScannedDeviceList
        {
            get
            {
                return
                    new MvxCommand(() =>
                        {
                            // Opens the general device list. The complete and incomplete lists are
                            // subclasses that only fix FilterOnIsComplete.
                            ShowViewModel<DeviceListViewModel>();
                        });
            }
        }

        /// <summary>
        /// NavigateToAbout MvxCommand
        /// </summary>
        public ICommand NavigateToAbout
        {
            get
            {
                return
                    new MvxCommand(() =>
                    {
                        ShowViewModel<AboutViewModel>();
                    });
            }
        }

        /// <summary>
        /// Email the complete device list
        /// </summary>
        public ICommand EmailDeviceListCommand
        {
            get
            {
                return
                    new MvxCommand(async () =>
                    {
                        // All export work is left to ProjectManager and awaited inside the async
                        // lambda, so the command returns first.
                        await ProjectManager.Instance.ExportDeviceListAsync();
                    });
            }
        }

        #region Init

        public void Init(MenuNavObject navObject)
        {
        }

        #endregion

        #region NavigationObject

        public class MenuNavObject
        {
        }
        #endregion

        #region MvxViewModelOverride

        /// <summary>
        /// Start
        /// </summary>
        public override void Start()
        {
            base.Start();
            // Until Start runs, collection changes do not refresh the score binding.
            m_ModelCollectionChangedSubscriptionToken = ProjectManager.Instance.Devices.WeakSubscribe(this.HandleModelDevicesChanged);
        }

        public void ReloadState(MenuNavObject savedState)
        {
            Init(savedState);
        }

        public MenuNavObject SaveState()
        {
            var navObj = new MenuNavObject();

            return navObj;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Every collection action is handled the same way, because any add, remove, replace or
        /// reset can change either count.
        /// </summary>
        void HandleModelDevicesChanged (object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // The name must match the DeviceCompleteScore property exactly, or bindings are never
            // told to re-read it.
            this.RaisePropertyChanged("DeviceCompleteScore");
        }
        #endregion
    }
}
