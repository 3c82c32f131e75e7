/*
 * Shows the About screen in the host activity's content frame. The shared base fragment inflates
 * its layout; this class sets the activity title and fills two text views with this app's
 * installed version name and the Android release string. Its menu id makes the base fragment
 * publish a resumed message to the host.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Content.PM;
using Android.Support.V7.Widget;

using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Shared.Attributes;

using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Droid;

namespace Braretix.XpressCompanion.Droid.Fragments
{
    [MvxFragment(typeof(HostViewModel), Resource.Id.content_frame, true)]
    [Register("braretix.xpresscompanion.droid.fragments.AboutFragment")]
    public class AboutFragment : BaseFragment<AboutViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_about; } }
        /// <summary>
        /// Differs from the base default of -1, so each resume publishes a message with this drawer
        /// footer id.
        /// </summary>
        protected override int MenuResourceId { get { return Resource.Id.drawer_nav_footer_about; } }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            Title = Resources.GetString(Resource.String.nav_about);

            // Asks the package manager for this app's own package at each view creation and shows
            // its version name.
            view.FindViewById<TextView>(Resource.Id.about_app_version_textview).Text = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, PackageInfoFlags.MatchAll).VersionName;
            view.FindViewById<TextView>(Resource.Id.about_os_version_textview).Text = Android.OS.Build.VERSION.Release;

            return view;
        }
    }
}
