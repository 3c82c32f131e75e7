/*
 * Full-screen device editor bound to EditDeviceViewModel. The activity title follows the hostname
 * being edited. Save applies the edits through the view model's ApplyCommand; cancel, and any
 * other menu item, runs CancelCommand.
 */
using Braretix.XpressCompanion;
using Braretix.XpressCompanion.Core;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Core.ViewModels.Edition;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.FullFragging.Fragments;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	/// <summary>
	/// Added to the back stack; DeviceListViewPagerFragment pops it by EditDeviceViewModel's full
	/// name when it resumes.
	/// </summary>
	[MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
	[Register("braretix.xpresscompanion.droid.fragments.EditDeviceFragment")]
	public class EditDeviceFragment : BaseFragment<EditDeviceViewModel>
	{
		protected override int FragmentId
		{
			get { return Resource.Layout.fragment_device_edit; }
		}

		protected override int MenuResourceId
		{
			// Keeps the device-list drawer item as this screen's item while editing.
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

			var set = this.CreateBindingSet<EditDeviceFragment, EditDeviceViewModel>();
			// A binding rather than a one-time assignment, so the title tracks Hostname as it is
			// edited.
			set.Bind(Activity).For(a => a.Title).To(vm => vm.Hostname);
			set.Apply();

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.edit_menu, menu);

			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// The default label shares this branch, so any item other than save, including
				// ones outside edit_menu, runs CancelCommand.
				case Resource.Id.navigation_edit_device_menu_cancel:
				default:
					ViewModel.CancelCommand.Execute(null);
					break;

				case Resource.Id.save_menu:
					ViewModel.ApplyCommand.Execute(null);
					break;
			}

			return base.OnOptionsItemSelected(item);
		}
	}
}
