/*
 * Generic base for single-value edit screens. Key, Title and Description arrive in the navigation
 * bundle. ApplyViewModelParameters copies them into fields on first init and again on reload, and
 * SaveStateToBundle writes them back, while each subclass carries Value itself. ApplyCommand
 * defers to the abstract PublishResult, which subclasses use to validate, report and close;
 * CancelCommand closes without publishing.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using Braretix.XpressCompanion.Core.ViewModels.Messaging;
using MvvmCross.Core.ViewModels;

namespace Braretix.XpressCompanion.Core.ViewModels.Edition
{
    public abstract class BaseEditViewModel<T> : BaseMessengerViewModel, IEditViewModel
    {
        #region Properties
        private Guid m_Key;
        public Guid Key
        {
            get { return m_Key; }
            set
            {
                m_Key = value;
                RaisePropertyChanged(() => Key);
            }
        }

        private string m_Title;
        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string m_Description;
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        private T m_Value;
        public T Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Each read of these properties builds a new command; Apply calls PublishResult, and the
        /// override there decides whether the screen closes.
        /// </summary>
        public ICommand ApplyCommand => new MvxCommand(() => { PublishResult(); });
        public ICommand CancelCommand => new MvxCommand(() => Close(this));
        #endregion

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            ApplyViewModelParameters(parameters);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            ApplyViewModelParameters(state);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Key is stored in its string form because the bundle holds strings;
            // ApplyViewModelParameters parses it back.
            bundle.Data[nameof(Key)] = m_Key.ToString();
            bundle.Data[nameof(Title)] = m_Title;
            bundle.Data[nameof(Description)] = m_Description;
        }

        private void ApplyViewModelParameters(IMvxBundle bundle)
        {
            string key;
            // These values go straight into the backing fields, so no property-change notification
            // is raised here; a missing entry leaves null.
            bundle.Data.TryGetValue(nameof(Key), out key);
            bundle.Data.TryGetValue(nameof(Title), out m_Title);
            bundle.Data.TryGetValue(nameof(Description), out m_Description);

            // A missing or malformed key leaves m_Key as Guid.Empty, since TryParse writes the
            // default value on failure.
            Guid.TryParse(key ?? string.Empty, out m_Key);
        }

        protected abstract void PublishResult();

        /// <summary>
        /// Its property names match the bundle keys read above, so a nav object's Key, Title and
        /// Description reach these fields.
        /// </summary>
        public abstract class BaseEditNavObject
        {
            public Guid Key { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
        }
    }
}
