/*
 * Drives the navigation drawer. It binds the header text to the device completeness score, keeps
 * one menu item checked at a time, and turns item taps into view-model navigation after closing
 * the drawer. Other screens report themselves through FragmentResumedMessage, so the checked item
 * follows the screen shown. The mail action first obtains read and write external-storage
 * permission and only then runs the email command, either directly or from
 * OnRequestPermissionsResult.
 */
using System.Threading.Tasks;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Droid.Activities;
using Braretix.XpressCompanion.Droid.Fragments.Messages;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace Braretix.XpressCompanion.Droid.Fragments
{
	/// <summary>
	/// Placed in the host's navigation_frame without the back-stack flag.
	/// </summary>
	[MvxFragment(typeof(HostViewModel), Resource.Id.navigation_frame)]
	[Register("braretix.xpresscompanion.droid.fragments.MenuFragment")]
	public class MenuFragment : MvxFragment<MenuViewModel>, NavigationView.IOnNavigationItemSelectedListener
	{
		/// <summary>
		/// OnRequestPermissionsResult matches this code to recognise the storage request.
		/// </summary>
		private const int RequestStoragePermissionId = 0;

		private NavigationView m_NavigationView;
		/// <summary>
		/// The last item checked, kept so it can be unchecked when another item is checked.
		/// </summary>
		private IMenuItem m_PreviousMenuItem;

		/// <summary>
		/// Messenger subscriptions are weak by default and end once their token is collected, so
		/// the token is held in a field.
		/// </summary>
		private MvxSubscriptionToken m_FragmentResumedMessageToken;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			View view = this.BindingInflate(Resource.Layout.drawer_content, null);

			m_NavigationView = view.FindViewById<NavigationView>(Resource.Id.drawer_navigation_view);
			m_NavigationView.SetNavigationItemSelectedListener(this);
			CheckNavigationItem(m_NavigationView.Menu.FindItem(Resource.Id.drawer_nav_device_list));

			var textView = view.FindViewById<TextView>(Resource.Id.navigation_header_container);
			if (textView != null)
			{
				var set = this.CreateBindingSet<MenuFragment, MenuViewModel>();
				set.Bind(textView).To(vm => vm.DeviceCompleteScore);
				set.Apply();
			}

			// Each resumed screen's MenuResourceId becomes the checked item, so the drawer follows
			// Back navigation as well as taps.
			m_FragmentResumedMessageToken = Mvx.Resolve<IMvxMessenger>().Subscribe<FragmentResumedMessage>(message =>
			{
				CheckNavigationItem(m_NavigationView.Menu.FindItem(message.MenuResourceId));
			});

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		public bool OnNavigationItemSelected(IMenuItem item)
		{
			// Returns true at once so the tap is accepted, while the navigation itself runs
			// asynchronously on the UI thread.
			Activity.RunOnUiThread(async () => await NavigateAsync(item));
			return true;
		}

		private async Task NavigateAsync(IMenuItem item)
		{
			((HostActivity)Activity)?.DrawerLayout?.CloseDrawers();

			// Waits 250 ms after asking the drawer to close before acting on the item.
			await Task.Delay(250);

			switch (item.ItemId)
			{
				case Resource.Id.drawer_nav_device_list:
					CheckNavigationItem(item);
					ViewModel.NavigateToScannedDeviceList.Execute(null);
					break;

				// Mailing is an action rather than a destination, so its item is never checked.
				case Resource.Id.drawer_action_mail_device_list:
					BeginEmailingDeviceList();
					break;

				case Resource.Id.drawer_nav_footer_about:
					CheckNavigationItem(item);
					ViewModel.NavigateToAbout.Execute(null);
					break;
			}
		}

		private void CheckNavigationItem(IMenuItem item)
		{
			// Re-selecting the current item does nothing; otherwise the new item is checked and
			// the previous one unchecked.
			if (item != m_PreviousMenuItem)
			{
				item.SetCheckable(true);
				item.SetChecked(true);
				m_PreviousMenuItem?.SetChecked(false);
				m_PreviousMenuItem = item;
			}
		}

		private void BeginEmailingDeviceList()
		{
			var readPermission = ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.ReadExternalStorage);
			var writePermission = ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.WriteExternalStorage);

			if (readPermission != Permission.Granted || writePermission != Permission.Granted)
			{
				Activity.RunOnUiThread(() =>
				{
					var requestPermissions = new[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
					// When neither permission needs a rationale, the system prompt is shown at
					// once. Otherwise an indefinite snackbar explains the reason, and its OK
					// action makes the same request.
					if (!ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Android.Manifest.Permission.ReadExternalStorage) &&
						!ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Android.Manifest.Permission.WriteExternalStorage))
					{
						RequestPermissions(requestPermissions, RequestStoragePermissionId);
						return;
					}

					Snackbar.Make(Activity.FindViewById(Resource.Id.main_frame),
						Resource.String.permission_storage_export_rationale_request, Snackbar.LengthIndefinite)
						.SetAction(Android.Resource.String.Ok, v => RequestPermissions(requestPermissions, RequestStoragePermissionId))
						.Show();
				});
				return;
			}

			ViewModel.EmailDeviceListCommand.Execute(null);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			if (requestCode == RequestStoragePermissionId)
			{
				// Only grantResults[0], the read permission listed first, decides the outcome; an
				// empty array, as from a cancelled request, shows the no-permission alert.
				if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
				{
					ViewModel.EmailDeviceListCommand.Execute(null);
				}
				else
				{
					new AlertDialog.Builder(Activity)
						.SetTitle(Resource.String.permission_storage_export_no_permission_title)
						.SetMessage(Resource.String.permission_storage_export_no_permission_message)
						.SetPositiveButton(Android.Resource.String.Ok, (s, e) => { })
						.Show();
				}
				return;
			}
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}
	}
}
