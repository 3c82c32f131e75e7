/*
 * Edits one device MAC address held in Value. The rules require a form that
 * MacAddressHelper.MacAddressValid accepts and reject an address any device already holds. The
 * address the screen was opened with is exempt, compared by MacAddressIdentical rather than by
 * string. When both rules pass, PublishResult closes the screen and sends an EditMacAddressMessage
 * with the address normalized by FormatMacAddress.
 */
using System.Linq;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using MvvmCross.Platform;
using MvvmValidation;
using Braretix.XpressCompanion.Plugins.Shared.Resources;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public class EditMacAddressViewModel : BaseValidatableViewModel<string>
    {
        private const string MacAddressEdit_Validation_Regex = @"^(?<MacAddress>[0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2})$";
        private const string MacAddressEdit_Validation_Regex_Error = "macaddress_validation_regex_error";
        private const string MacAddressEdit_Validation_Duplicate_Error = "macaddress_validation_duplicate_error";

        /// <summary>
        /// This is the address the screen was opened with, and only Init sets it, so the device's
        /// own address does not count as a duplicate.
        /// </summary>
        private string m_InitialMacAddress;

        public EditMacAddressViewModel()
        {
            Validator.AddRule(() => Value, () => RuleResult.Assert(MacAddressHelper.MacAddressValid(Value), Mvx.Resolve<IResourceLoader>().GetString(MacAddressEdit_Validation_Regex_Error)));
            // Devices with an empty MAC address are skipped; for every other device,
            // MacAddressIdentical decides equality, not plain string comparison.
            Validator.AddRule(() => Value, () => RuleResult.Assert(MacAddressHelper.MacAddressIdentical(Value, m_InitialMacAddress) || !ProjectManager.Instance.Devices.Where(d => !string.IsNullOrEmpty(d.MacAddress)).Any(d => MacAddressHelper.MacAddressIdentical(d.MacAddress, Value)), Mvx.Resolve<IResourceLoader>().GetString(MacAddressEdit_Validation_Duplicate_Error)));
        }

        public void Init(EditMacAddressNavObject navObject)
        {
            m_InitialMacAddress = navObject.MacAddress;
            Value = navObject.MacAddress;
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Runs after Init, which kept the original value for the duplicate rule; only the edited
        /// value is restored.
        /// </summary>
        public void ReloadState(EditMacAddressNavObject savedState)
        {
            Value = savedState.MacAddress;
        }

        /// <summary>
        /// Only the edited address is saved; Key, Title and Description are kept by the base bundle
        /// handling.
        /// </summary>
        public EditMacAddressNavObject SaveState()
        {
            return new EditMacAddressNavObject
            {
                MacAddress = Value
            };
        }

        protected override void PublishResult()
        {
            base.PublishResult();

            if (Validator.GetResult().IsValid)
            {
                Close(this);
                SendMessage(new EditMacAddressMessage(this)
                {
                    Key = Key,
                    Value = MacAddressHelper.FormatMacAddress(Value)
                });
            }
        }

        public class EditMacAddressNavObject : BaseEditNavObject
        {
            public string MacAddress { get; set; }
        }
    }
}
