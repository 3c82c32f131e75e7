/*
 * Shows a dialog for editing a host id over the host screen's content frame. Validation comes from
 * BaseValidationDialogFragment: the positive button closes the dialog only when the view model
 * reports no errors, and the negative button always closes it.
 */
using MvvmCross.Droid.Shared.Attributes;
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
    /// <summary>
    /// Gives the Java peer a fixed class name so Android can recreate the fragment by that name.
    /// </summary>
    [Register("braretix.xpresscompanion.droid.fragments.dialogs.edition.EditHostIdDialogFragment")]
    [MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
    public class EditHostIdDialogFragment : BaseValidationDialogFragment<EditHostIdViewModel>
    {
        public const string FragmentTag = "HostIdEdit Dialog";

        /// <summary>
        /// Shares the single string-entry layout with the string and MAC address editors.
        /// </summary>
        protected override int DialogLayout
        {
            get { return Resource.Layout.dialog_edit_string; }
        }
    }
}
