using MvvmCross.Droid.Shared.Attributes;
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.View;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Android.Content;
using MvvmCross.Binding.BindingContext;

namespace Braretix.XpressCompanion.Droid.Fragments.Dialogs.Edition
{
    public abstract class BaseValidationDialogFragment<TViewModel> : BaseEditDialogFragment<TViewModel>
        where TViewModel : BaseViewModel, IEditViewModel, IValidatableViewModel
    {
        /// <summary>
        /// The dialog whose buttons already have their click handlers.
        /// </summary>
        private AlertDialog m_DialogWithClickHandlers;

        /// <summary>
        /// Registers both buttons with null handlers so they appear; the real click handlers are
        /// attached in OnResume, which lets a click leave the dialog open.
        /// </summary>
        protected override AlertDialog.Builder CreateDialogBuilder()
        {
            var builder = base.CreateDialogBuilder();

            // A string id of zero or less means the button is omitted, and OnResume then attaches
            // nothing to it.
            if (NegativeStringId > 0)
            {
                builder.SetNegativeButton(NegativeStringId, handler: null as EventHandler<DialogClickEventArgs>);
            }

            if (PositiveStringId > 0)
            {
                builder.SetPositiveButton(PositiveStringId, handler: null as EventHandler<DialogClickEventArgs>);
            }

            return builder;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Buttons only exist once the dialog is shown, so handlers are attached here rather
            // than in the builder, once per dialog however often it resumes.
            var dialog = Dialog as AlertDialog;
            if (dialog != null && dialog != m_DialogWithClickHandlers)
            {
                m_DialogWithClickHandlers = dialog;
                if (NegativeStringId > 0)
                {
                    // We want to prevent automatic button dismissal in the dialog : we override the default behaviour.
                    dialog.GetButton((int)DialogButtonType.Negative).Click += (s, e) =>
                    {
                        NegativeButtonClick();
                    };
                }

                if (PositiveStringId > 0)
                {
                    // We want to prevent automatic button dismissal in the dialog : we override the default behaviour.
                    dialog.GetButton((int)DialogButtonType.Positive).Click += (s, e) =>
                    {
                        PositiveButtonClick();
                    };
                }
            }
        }

        /// <summary>
        /// Runs the positive command first, then dismisses only if the view model reports no
        /// errors, so an invalid value keeps the dialog open for correction.
        /// </summary>
        protected virtual void PositiveButtonClick()
        {
            OnPositiveCommand(null, View);
            if (!ViewModel.HasErrors)
            {
                Dismiss();
            }
        }

        /// <summary>
        /// Cancel always dismisses, whatever the validation state.
        /// </summary>
        protected virtual void NegativeButtonClick()
        {
            OnNegativeCommand(null);
            Dismiss();
        }
    }
}
