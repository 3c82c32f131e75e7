/*
 * Shows one device's details in the host's content frame. The activity title is bound to the
 * device's hostname, and the options menu offers a delete action. The layout and drawer item id
 * reach the base class through the two overridden properties.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Braretix.XpressCompanion.Core;
using Braretix.XpressCompanion.Core.Helpers;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Droid.Activities;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.FullFragging.Fragments;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	/// <summary>
	/// Placed in the HostViewModel activity's content_frame; the true argument adds the transaction
	/// to the back stack.
	/// </summary>
	[MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
	[Register("braretix.xpresscompanion.droid.fragments.DeviceDetailFragment")]
	public class DeviceDetailFragment : BaseFragment<DeviceDetailViewModel>
	{
		protected override int FragmentId
		{
			get { return Resource.Layout.fragment_device_detail; }
		}

		protected override int MenuResourceId
		{
			// Uses the device-list drawer item, not an item of its own.
			get { return Resource.Id.drawer_nav_device_list; }
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Without this flag Android never calls OnCreateOptionsMenu, and the delete item would
			// not appear.
			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			var set = this.CreateBindingSet<DeviceDetailFragment, DeviceDetailViewModel>();
			// A binding rather than a one-time assignment, so the title changes whenever Hostname
			// changes.
			set.Bind(Activity).For(a => a.Title).To(vm => vm.Hostname);
			set.Apply();

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.device_detail_menu, menu);

			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// Only the delete item is handled here; every item still reaches the base handler,
				// whose result is returned.
				case Resource.Id.delete_device_menu:
					ViewModel.DeleteDevice.Execute(null);
					break;
			}

			return base.OnOptionsItemSelected(item);
		}
	}
}
