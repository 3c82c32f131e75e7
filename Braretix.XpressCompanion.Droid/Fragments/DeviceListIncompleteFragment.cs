/*
 * Shows the incomplete-devices page of the device list pager, bound to
 * DeviceListIncompleteViewModel.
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
	[Register("braretix.xpresscompanion.droid.fragments.DeviceListIncompleteFragment")]
	public class DeviceListIncompleteFragment : MvxFragment<DeviceListIncompleteViewModel>
	{
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			// Same layout as the complete page; only the view model behind the bindings differs,
			// and the base call's view is discarded.
			return this.BindingInflate(Resource.Layout.fragment_scanned_device_list, null);
		}
	}
}
