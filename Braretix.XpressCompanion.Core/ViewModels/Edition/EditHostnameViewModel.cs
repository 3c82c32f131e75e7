/*
 * Edits one device hostname held in Value, rejecting empty input and names that another device
 * already uses. Init records the starting hostname, so keeping it in any letter case does not
 * count as a duplicate; ReloadState then restores only the edited text. When both rules pass,
 * PublishResult closes the screen and sends an EditHostnameMessage keyed by the base Key.
 */
using System.Linq;
using Braretix.XpressCompanion.Core.Model;
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;
using MvvmCross.Platform;
using MvvmValidation;
using Braretix.XpressCompanion.Plugins.Shared.Resources;
using System;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public class EditHostnameViewModel : BaseValidatableViewModel<string>
    {
        private const string HostnameEdit_Validation_Required_Error = "hostname_validation_required_error";
        private const string HostnameEdit_Validation_Duplicate_Error = "hostname_validation_duplicate_error";

        /// <summary>
        /// This is the original hostname from the nav object; when it is null, the first test in
        /// the duplicate rule is false.
        /// </summary>
        private string m_InitialHostname;

        public EditHostnameViewModel()
        {
            Validator.AddRule(() => Value, () => RuleResult.Assert(!string.IsNullOrEmpty(Value), Mvx.Resolve<IResourceLoader>().GetString(HostnameEdit_Validation_Required_Error)));
            // Example: opened with 'Server1', entering 'SERVER1' passes at once, while entering
            // 'nas' fails if any device has the non-empty hostname 'NAS'.
            Validator.AddRule(() => Value, () => RuleResult.Assert(Value.ToUpper() == m_InitialHostname?.ToUpper() || !ProjectManager.Instance.Devices.Where(d => !string.IsNullOrEmpty(d.Hostname)).Any(d => d.Hostname.ToUpper() == Value.ToUpper()), Mvx.Resolve<IResourceLoader>().GetString(HostnameEdit_Validation_Duplicate_Error)));
        }

        public void Init(EditHostnameNavObject navObject)
        {
            m_InitialHostname = navObject.Hostname;
            Value = navObject.Hostname;
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Runs after Init, which kept the original value for the duplicate rule; only the edited
        /// value is restored.
        /// </summary>
        public void ReloadState(EditHostnameNavObject savedState)
        {
            Value = savedState.Hostname;
        }

        /// <summary>
        /// Unlike the sibling editors, this also copies Key, Title and Description into the saved
        /// nav object.
        /// </summary>
        public EditHostnameNavObject SaveState()
        {
            return new EditHostnameNavObject
            {
                Key = Key,
                Title = Title,
                Description = Description,
                Hostname = Value,
            };
        }

        protected override void PublishResult()
        {
            base.PublishResult();

            if (Validator.GetResult().IsValid)
            {
                Close(this);
                SendMessage(new EditHostnameMessage(this)
                {
                    Key = Key,
                    Value = Value
                });
            }
        }

        public class EditHostnameNavObject : BaseEditNavObject
        {
            public string Hostname { get; set; }
        }
    }
}
