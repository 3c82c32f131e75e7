/*
 * Declares what an edit view model exposes: a key, title, description and apply/cancel commands,
 * plus a value struct holding a device's id, hostname, MAC address and host id.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Windows.Input;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public struct EditDeviceData
    {
        public int Id;
        public string Hostname;
        public string MacAddress;
        public string HostId;
    }

    public interface IEditViewModel : IMvxViewModel
    {
        Guid Key { get; set; }
        string Title { get; set; }
        string Description { get; set; }

        ICommand ApplyCommand { get; }
        ICommand CancelCommand { get; }
    }
}
