/*
 * Shows the device list as two swipeable pages, complete and incomplete devices, each a child
 * fragment with its own view model and a tab above it. The options menu clears the list. On every
 * resume it pops any device detail or edit screen off the back stack, so the list is left on top.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Droid.Activities;
using Braretix.XpressCompanion.Droid.Fragments.Messages;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.FullFragging.Fragments;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Messenger;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	[MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
	[Register("braretix.xpresscompanion.droid.fragments.DeviceListViewPagerFragment")]
	public class DeviceListViewPagerFragment : BaseFragment<DeviceListViewPagerViewModel>
	{
		protected override int FragmentId
		{
			get { return Resource.Layout.fragment_scanned_device_list_viewpager; }
		}

		protected override int MenuResourceId
		{
			get { return Resource.Id.drawer_nav_device_list; }
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			// A fixed title from a string resource; unlike the detail screen, it is not bound to
			// the view model.
			Title = Resources.GetString(Resource.String.nav_device_list);

			var viewPager = view.FindViewById<ViewPager>(Resource.Id.scanned_device_list_viewpager);
			if (viewPager != null)
			{
				// List order is page and tab order: index 0 is complete and index 1 is incomplete.
				// Each entry's string becomes its tab label.
				var fragmentInfos = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>
				{
					new MvxCachingFragmentStatePagerAdapter.FragmentInfo(Resources.GetString(Resource.String.filter_on_complete), typeof(DeviceListCompleteFragment), typeof(DeviceListCompleteViewModel)),
					new MvxCachingFragmentStatePagerAdapter.FragmentInfo(Resources.GetString(Resource.String.filter_on_incomplete), typeof(DeviceListIncompleteFragment), typeof(DeviceListIncompleteViewModel))
				};
				// ChildFragmentManager is used because the pages are nested inside this fragment.
				// The adapter creates each page and its view model from the types listed above.
				viewPager.Adapter = new MvxCachingFragmentStatePagerAdapter(Activity, ChildFragmentManager, fragmentInfos);
			}
			// Links the tabs to the pager, so tab labels come from the adapter and follow swipes.
			view.FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.tabs).SetupWithViewPager(viewPager);

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.scanned_device_list_menu, menu);

			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.clear_device_list_menu:
					ViewModel.ClearDeviceList.Execute(null);
					break;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override void OnResume()
		{
			base.OnResume();

			// Because this runs on resume, returning to the list by any route removes the detail
			// and edit screens stacked above it.
			DismissDeviceFragment();
		}

		protected void DismissDeviceFragment()
		{
			// Each pop looks up the back-stack entry named by the view model's full type name.
			// Being inclusive, it removes that entry and every entry above it; if no entry
			// matches, nothing is popped.
			FragmentManager.PopBackStack(typeof(DeviceDetailViewModel).FullName, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
			FragmentManager.PopBackStack(typeof(Braretix.XpressCompanion.Core.ViewModels.Edition.EditDeviceViewModel).FullName, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
		}
	}
}
