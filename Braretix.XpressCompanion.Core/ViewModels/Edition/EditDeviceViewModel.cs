/*
 * Edits a whole device record (hostname, MAC address and optional host id) and sends it back as an
 * EditDeviceMessage. The constructor registers every validation rule and looks up the localized
 * messages once, while the rules read the current properties and the shared project device list
 * each time they run. Id names the device being edited, so the duplicate checks can skip it. Init
 * fills the fields, SaveState and ReloadState round-trip the same four, and PublishResult sends
 * only when the rules pass.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using MvvmCross.Platform;
using MvvmValidation;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using static MvvmValidation.ValidationHelperExtensions;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public class EditDeviceViewModel : BaseValidatableViewModel<EditDeviceData>
    {
        private const string HostName_Validation_Required_Error = "hostname_validation_required_error";
        private const string MacAddress_Validation_Required_Error = "macaddress_validation_required_error";
        private const string MacAddress_Validation_Regex_Error = "macaddress_validation_regex_error";
        /// <summary>
        /// Host id pattern: an alphanumeric model name, a hyphen, then a GUID in 8-4-4-4-12 hex
        /// groups, for example ab12-0123abcd-0000-1111-2222-333344445555.
        /// </summary>
        private const string HostId_Validation_Regex = @"^(?<ModelName>[a-zA-Z0-9]+)-(?<HostGuid>[0-9A-Fa-f]{8}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{12})$";
        private const string HostId_Validation_Regex_Error = "hostid_validation_regex_error";
        private const string HostnameEdit_Validation_Duplicate_Error = "hostname_validation_duplicate_error";
        private const string MacAddressEdit_Validation_Duplicate_Error = "macaddress_validation_duplicate_error";

        private string m_Hostname;
        private string m_MacAddress;
        private string m_HostId;

        /// <summary>
        /// Not a notifying property; it is set from the nav object and compared against device ids
        /// in the duplicate rules.
        /// </summary>
        public int Id { get; set; }

        public string Hostname
        {
            get { return m_Hostname; }
            set
            {
                m_Hostname = value;
                RaisePropertyChanged(() => Hostname);
            }
        }

        public string MacAddress
        {
            get { return m_MacAddress; }
            set
            {
                m_MacAddress = value;
                RaisePropertyChanged(() => MacAddress);
            }
        }

        public string HostId
        {
            get { return m_HostId; }
            set
            {
                m_HostId = value;
                RaisePropertyChanged(() => HostId);
            }
        }

        public EditDeviceViewModel()
        {
            Validator.AddRequiredRule(() => Hostname, Mvx.Resolve<IResourceLoader>().GetString(HostName_Validation_Required_Error));
            Validator.AddRequiredRule(() => MacAddress, Mvx.Resolve<IResourceLoader>().GetString(MacAddress_Validation_Required_Error));
            Validator.AddRule(() => MacAddress, () => RuleResult.Assert(MacAddressHelper.MacAddressValid(MacAddress), Mvx.Resolve<IResourceLoader>().GetString(MacAddress_Validation_Regex_Error)));
            // An empty host id passes; anything else must match the whole pattern, since the
            // pattern is anchored at both ends.
            Validator.AddRule(() => HostId, () => RuleResult.Assert(string.IsNullOrEmpty(HostId) || Regex.Match(HostId, HostId_Validation_Regex).Success, Mvx.Resolve<IResourceLoader>().GetString(HostId_Validation_Regex_Error)));
            // Hostnames are compared case-insensitively through ToUpper. Devices with an empty
            // hostname are skipped, and so is the device whose Id equals this one. Saving a record
            // under its own name therefore passes, while taking another device's name, such as
            // 'nas' against 'NAS', fails.
            Validator.AddRule(() => Hostname, () => RuleResult.Assert(!ProjectManager.Instance.Devices.Where(d => !string.IsNullOrEmpty(d.Hostname)).Any(d => d.Id != Id && d.Hostname.ToUpper() == Hostname.ToUpper()), Mvx.Resolve<IResourceLoader>().GetString(HostnameEdit_Validation_Duplicate_Error)));
            // The same Id exclusion applies to MAC addresses, but
            // MacAddressHelper.MacAddressIdentical decides equality instead of a plain string
            // comparison.
            Validator.AddRule(() => MacAddress, () => RuleResult.Assert(!ProjectManager.Instance.Devices.Where(d => !string.IsNullOrEmpty(d.MacAddress)).Any(d => d.Id != Id && MacAddressHelper.MacAddressIdentical(d.MacAddress, MacAddress)), Mvx.Resolve<IResourceLoader>().GetString(MacAddressEdit_Validation_Duplicate_Error)));
        }

        public void Init(EditDeviceNavObject navObject)
        {
            Id = navObject.Id;
            Hostname = navObject.Hostname;
            MacAddress = navObject.MacAddress;
            HostId = navObject.HostId;
        }


        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(EditDeviceNavObject savedState)
        {
            Init(savedState);
        }

        /// <summary>
        /// Key, Title and Description are not copied here; the base class saves them to the bundle.
        /// </summary>
        public EditDeviceNavObject SaveState()
        {
            return new EditDeviceNavObject
            {
                Id = Id,
                Hostname = Hostname,
                MacAddress = MacAddress,
                HostId = HostId
            };
        }

        protected override void PublishResult()
        {
            base.PublishResult();

            // This runs after base.PublishResult has validated every rule; on any failure the
            // screen stays open with Errors filled.
            if (Validator.GetResult().IsValid)
            {
                // The MAC address is normalized with FormatMacAddress only in the message, and the
                // property keeps the entered text; the message is sent before Close.
                SendMessage(new EditDeviceMessage(this)
                {
                    Key = Key,
                    Value = new EditDeviceData
                    {
                        Id = Id,
                        Hostname = Hostname,
                        MacAddress = MacAddressHelper.FormatMacAddress(MacAddress),
                        HostId = HostId
                    }
                });

                Close(this);
            }
        }

        public class EditDeviceNavObject : BaseEditNavObject
        {
            public int Id { get; set; }
            public string Hostname { get; set; }
            public string MacAddress { get; set; }
            public string HostId { get; set; }
        }
    }
}
