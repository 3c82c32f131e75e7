/*
 * Adds MvvmValidation support to edit screens. A single ValidationHelper holds the rules that
 * subclasses register, and an adapter exposes its results through INotifyDataErrorInfo for
 * binding. PublishResult runs every rule and passes the outcome to the observable Errors
 * dictionary, and subclasses then decide whether to publish.
 */
using System.Collections;
using System.ComponentModel;
using Braretix.XpressCompanion.Core.Helpers;
using MvvmValidation;

using ObservableDictionary = Braretix.XpressCompanion.Core.Helpers.ObservableDictionary<string, string>;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public abstract class BaseValidatableViewModel<T> : BaseEditViewModel<T>, IValidatableViewModel, INotifyDataErrorInfo
    {
        private NotifyDataErrorInfoAdapter NotifyDataErrorInfoAdapter { get; set; }

        public bool HasErrors => NotifyDataErrorInfoAdapter.HasErrors;

        public event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add { NotifyDataErrorInfoAdapter.ErrorsChanged += value; }
            remove { NotifyDataErrorInfoAdapter.ErrorsChanged -= value; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return NotifyDataErrorInfoAdapter.GetErrors(propertyName);
        }

        public ObservableDictionary Errors { get; private set; }
        public ValidationHelper Validator { get; private set; }

        public BaseValidatableViewModel()
        {
            Validator = new ValidationHelper();
            Errors = new ObservableDictionary();
            // The adapter wraps the validator built above, so HasErrors, GetErrors and
            // ErrorsChanged all reflect the same rules.
            NotifyDataErrorInfoAdapter = new NotifyDataErrorInfoAdapter(Validator);
        }

        protected override void PublishResult()
        {
            Errors.RefreshObservableDictionary(Validator.ValidateAll());
        }
    }
}
