/*
 * Shows the complete-devices page of the device list pager, bound to DeviceListCompleteViewModel.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	[MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
	[Register("braretix.xpresscompanion.droid.fragments.DeviceListCompleteFragment")]
	public class DeviceListCompleteFragment : MvxFragment<DeviceListCompleteViewModel>
	{
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			// Inflating with binding attaches the layout's bindings to this fragment's view model;
			// the view from the base call is discarded.
			return this.BindingInflate(Resource.Layout.fragment_scanned_device_list, null);
		}
	}
}
