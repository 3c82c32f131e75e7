/*
 * Edits a hostname through EditHostnameViewModel, using the generic dialog_edit_string layout.
 * FragmentMappingSingleton maps EditHostnameViewModel to this class under FragmentTag, so that tag
 * names the dialog when it is shown.
 */
using Android.App;
using Java.Lang;
using Braretix.XpressCompanion;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Widget;
using MvvmCross.Binding.Droid.Views;
using System.Linq.Expressions;
using Android.Support.V4.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;

namespace Braretix.XpressCompanion.Droid.Fragments.Dialogs.Edition
{
	[MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
	[Android.Runtime.Register("braretix.xpresscompanion.droid.fragments.dialogs.edition.EditHostnameDialogFragment")]
	public class EditHostnameDialogFragment : BaseValidationDialogFragment<EditHostnameViewModel>
	{
		/// <summary>
		/// Passed to DialogFragmentInfo in FragmentMappingSingleton as this dialog's tag.
		/// </summary>
		public const string FragmentTag = "HostnameEdit Dialog";
		
		/// <summary>
		/// A positive id, so the dialog body is a bound layout rather than a list of items.
		/// </summary>
		protected override int DialogLayout { get => Resource.Layout.dialog_edit_string; }

		public EditHostnameDialogFragment() : base()
		{
		}
	}
}
