using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.App;

using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using Braretix.XpressCompanion.Droid.Fragments;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs;
using HockeyApp.Android;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Views.InputMethods;
using Braretix.XpressCompanion.Droid.Extensions;
using Android.Views;

namespace Braretix.XpressCompanion.Droid.Activities
{
    public abstract class BaseActivity<TViewModel> : MvxCachingFragmentCompatActivity<TViewModel>
        where TViewModel : MvxViewModel
    {
        /// <summary>
        /// View models in the fragment mapping are handled here and reported as shown even when
        /// they are not dialogs; only unmapped ones fall through to MvvmCross.
        /// </summary>
        public override bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentAttribute fragmentAttribute)
        {
            if (FragmentMappingSingleton.Instance.FragmentMappingDictionary.TryGetValue(request.ViewModelType, out var fragmentInfo))
            {
                if (fragmentInfo.IsDialog)
                {
                    // Reuses a fragment already registered under the tag so the same dialog is not
                    // added twice.
                    if ((SupportFragmentManager.FindFragmentByTag(fragmentInfo.Tag) ?? fragmentInfo.CreateInstance()) is BaseDialogFragment dialog)
                    {
                        // A fresh view model is loaded on each show, even when the fragment
                        // instance is reused.
                        dialog.ViewModel = request.LoadViewModel();
                        ShowDialogFragment(dialog, fragmentInfo.Tag);
                    }
                }

                return true;
            }

            return base.Show(request, bundle, fragmentType, fragmentAttribute);
        }

        protected void ShowDialogFragment(BaseDialogFragment dialog, string tag)
        {
            // Pops any dialog already on the back stack first, so at most one dialog is shown at a
            // time.
            DismissDialog();

            // When we display a dialog, we need to insert it inside the container frame.

            // In order to display over other elements, it's needed to be in the Fragment Manager stack
            // So we launch a transaction; BaseDialogFragment.BackStackTag is essential for the Fragment manager history update
            // It's used like an identifier
            var transaction = SupportFragmentManager.BeginTransaction();

            // This name must match the one popped in DismissDialog, otherwise dismissal no longer
            // finds the entry.
            transaction.AddToBackStack(BaseDialogFragment.BackStackTag);

            // We show the fragment over the frame layout.
            dialog.Show(transaction, tag);
        }

        protected void DismissDialog()
        {
            // We hide the dialog.
            SupportFragmentManager.PopBackStack(BaseDialogFragment.BackStackTag, (int)PopBackStackFlags.Inclusive);
        }

        public void HideSoftKeyboard()
        {
            // Without a focused view there is no window token to hide the keyboard from.
            if (CurrentFocus == null) return;

            var inputMethodService = (InputMethodManager)GetSystemService(InputMethodService);

            inputMethodService.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);

            CurrentFocus.ClearFocus();
        }
    }
}
