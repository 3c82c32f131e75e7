/*
 * Edits one value through an IEditViewModel: the title comes from the view model, the Apply button
 * runs ApplyCommand, and a negative button runs CancelCommand.
 */
using System;
using Android.OS;
using Android.Widget;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Edition;

namespace Braretix.XpressCompanion.Droid.Fragments.Dialogs.Edition
{
	public abstract class BaseEditDialogFragment<TViewModel> : BaseDialogFragment<TViewModel>
		where TViewModel : BaseViewModel, IEditViewModel
	{
		public BaseEditDialogFragment() : base()
		{
			// Only the positive button is set here; the negative hook fires only if a subclass
			// also sets NegativeStringId.
			PositiveStringId = Resource.String.editdialog_apply;
		}

		protected override string Title
		{
			get
			{
				return ViewModel.Title;
			}
		}

		protected override void OnPositiveCommand(Android.Content.DialogClickEventArgs e, Android.Views.View view)
		{
			ViewModel.ApplyCommand.Execute(null);
		}

		protected override void OnNegativeCommand(Android.Content.DialogClickEventArgs e)
		{
			ViewModel.CancelCommand.Execute(null);
		}
	}
}
