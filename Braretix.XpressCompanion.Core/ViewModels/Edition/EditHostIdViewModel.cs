/*
 * Edits a single host id string held in Value. One rule accepts an empty value or a string
 * matching the model-name-plus-GUID pattern. When the value is valid, PublishResult closes the
 * screen and sends an EditHostIdMessage carrying the base Key and the new value.
 */
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using MvvmCross.Platform;
using MvvmValidation;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using System.Text.RegularExpressions;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public class EditHostIdViewModel : BaseValidatableViewModel<string>
    {
        private const string HostIdEdit_Validation_Regex = @"^(?<ModelName>[a-zA-Z0-9]+)-(?<HostGuid>[0-9A-Fa-f]{8}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{4}[-][0-9A-Fa-f]{12})$";
        private const string HostIdEdit_Validation_Regex_Error = "hostid_validation_regex_error";

        public EditHostIdViewModel()
        {
            // The pattern is anchored, so a model-GUID string with any extra leading or trailing
            // text fails, while null or empty passes.
            Validator.AddRule(() => Value, () => RuleResult.Assert(string.IsNullOrEmpty(Value) || Regex.Match(Value, HostIdEdit_Validation_Regex).Success, Mvx.Resolve<IResourceLoader>().GetString(HostIdEdit_Validation_Regex_Error)));
        }

        public void Init(EditHostIdNavObject navObject)
        {
            Value = navObject.HostId;
        }

        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(EditHostIdNavObject savedState)
        {
            Init(savedState);
        }

        /// <summary>
        /// Only the host id is saved; Key, Title and Description come back through the base bundle
        /// handling.
        /// </summary>
        public EditHostIdNavObject SaveState()
        {
            return new EditHostIdNavObject
            {
                HostId = Value
            };
        }

        protected override void PublishResult()
        {
            base.PublishResult();

            if (Validator.GetResult().IsValid)
            {
                // Unlike EditDeviceViewModel, this closes the screen before sending the message.
                Close(this);
                SendMessage(new EditHostIdMessage(this)
                {
                    Key = Key,
                    Value = Value
                });
            }
        }

        public class EditHostIdNavObject : BaseEditNavObject
        {
            public string HostId { get; set; }

        }
    }
}
