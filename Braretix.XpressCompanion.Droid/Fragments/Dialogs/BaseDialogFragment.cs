/*
 * Base for dialogs built on an AppCompat AlertDialog. Subclasses supply a title, either a bound
 * layout or a list of items, and string ids for the buttons. They react through the virtual hooks
 * that the builder wires to each click.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.App;
using Android.Views;
using Braretix.XpressCompanion;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.OS;
using Android.Widget;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Braretix.XpressCompanion.Droid.Fragments.Dialogs
{
	public abstract class BaseDialogFragment : MvxAppCompatDialogFragment
	{
		public override Dialog OnCreateDialog(Bundle savedState)
		{
			// The binding context must exist before CreateDialogBuilder, because BindingInflate
			// inside it attaches bindings to that context.
			EnsureBindingContextSet(savedState);

			var builder = CreateDialogBuilder();

			return builder.Create();
		}

		/// <summary>
		/// A value of 0 or less leaves that button out.
		/// </summary>
		internal int PositiveStringId { get; set; }
		internal int NegativeStringId { get; set; }

		protected virtual int DialogLayout { get => 0; }
		protected virtual IList<string> Items { get => null; }
		protected virtual string Title { get => string.Empty; }

		public const string BackStackTag = "BaseDialogFragmentBackStackTag";

		protected virtual AlertDialog.Builder CreateDialogBuilder()
		{
			var builder = new AlertDialog.Builder(Activity);

			builder.SetTitle(Title);

			View view = null;
			// A layout takes priority: when DialogLayout is positive, Items is never read; a null
			// or empty Items adds no list.
			if (DialogLayout > 0)
			{
				view = this.BindingInflate(DialogLayout, null);
				OnDialogViewCreated(view);

				builder.SetView (view);
			}
			else if (Items?.Count > 0)
			{
				// e.Which is the index into Items of the tapped row.
				builder.SetItems(Items.ToArray(), (s, e) => { OnItemSelected(e.Which); });	
			}

			if (NegativeStringId > 0)
			{
				builder.SetNegativeButton(NegativeStringId, (s, e) => OnNegativeCommand(e));
			}

			if (PositiveStringId > 0)
			{
				// The lambda captures view, so OnPositiveCommand receives the inflated layout to
				// read input from, or null when no layout was used.
				builder.SetPositiveButton(PositiveStringId, (s, e) =>
				{
					OnPositiveCommand(e, view);
				});
			}

			return builder;
		}

		protected virtual void OnPositiveCommand(Android.Content.DialogClickEventArgs e, View view)
		{
		}

		protected virtual void OnNegativeCommand(Android.Content.DialogClickEventArgs e)
		{
		}

		protected virtual void OnItemSelected(int which)
		{
		}

		protected virtual void OnDialogViewCreated(View view)
		{
		}
	}

	/// <summary>
	/// The base view model is cast with as, so ViewModel is null when it is not a T.
	/// </summary>
	public abstract class BaseDialogFragment<T> : BaseDialogFragment where T : class, MvvmCross.Core.ViewModels.IMvxViewModel
	{
		public T ViewModel
		{
			get
			{
				return base.ViewModel as T;
			}
			set
			{
				base.ViewModel = value;
			}
		}
	}
}
