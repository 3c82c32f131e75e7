/*
 * Edits a free-text value and returns it in an EditStringMessage keyed by the base Key. It
 * registers no validation rules, so PublishResult closes the screen and sends without checking the
 * outcome. SaveState and ReloadState round-trip just the value.
 */
using Braretix.XpressCompanion.Core.ViewModels.Messaging.Messages;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public class EditStringViewModel : BaseValidatableViewModel<string>
    {
        public void Init(EditStringNavObject navObject)
        {
            Value = navObject.Value;
        }

        public override void Start()
        {
            base.Start();
        }

        public void ReloadState(EditStringNavObject savedState)
        {
            Init(savedState);
        }

        public EditStringNavObject SaveState()
        {
            return new EditStringNavObject
            {
                Value = Value
            };
        }

        protected override void PublishResult()
        {
            base.PublishResult();
            // The base call still refreshes Errors, but with no rules registered there is nothing
            // to report.
            Close(this);
            SendMessage(new EditStringMessage(this)
            {
                Key = Key,
                Value = Value
            });
        }

        public class EditStringNavObject : BaseEditNavObject
        {
            public string Value { get; set; }
        }
    }
}
