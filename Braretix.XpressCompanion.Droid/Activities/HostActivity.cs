/*
 * Hosts the app's main screen with a navigation drawer and shows the menu when the activity is
 * first created. Dialog fragments are still routed through the Show override inherited from
 * BaseActivity. The drawer reference found in OnCreate is shared by the toolbar home button, which
 * opens it, and the back key, which closes it before any fragment is popped.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.App;

using MvvmCross.Droid.Support.V7.AppCompat;
using Braretix.XpressCompanion.Core.ViewModels.Droid;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Droid.Fragments.Dialogs;
using MvvmCross.Core.ViewModels;
using Braretix.XpressCompanion.Droid.Fragments;
using HockeyApp.Android;
using Android.Support.V4.Widget;
using Android.Content;
using Braretix.XpressCompanion.Droid.Extensions;
using Android.Content.Res;
using Android.Views;
using Android.Support.V4.View;
using MvvmCross.Platform;
using MvvmCross.Core.Views;
using Java.Lang;
using Exception = System.Exception;

namespace Braretix.XpressCompanion.Droid.Activities
{
    /// <summary>
    /// SingleTop reuses an instance already at the top of the task rather than stacking a second
    /// host.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.NoActionBar", LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class HostActivity : BaseActivity<HostViewModel>, INavigationActivity
    {
        public DrawerLayout DrawerLayout { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_host);

            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            // A non-null bundle means the activity is being recreated from saved state, so the
            // menu is not shown again on top of the restored fragments.
            if (bundle == null)
            {
                ViewModel.ShowMenu();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The toolbar home button opens the drawer from the start edge rather than
                // navigating up.
                case Android.Resource.Id.Home:
                    DrawerLayout.OpenDrawer(GravityCompat.Start);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            if (DrawerLayout != null && DrawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                DrawerLayout.CloseDrawers();
            }
            else
            {
                base.OnBackPressed();
                // When that pop leaves no back stack entries, base handling runs again, which on
                // an empty stack finishes the activity. With one entry, a single press pops it and
                // closes the host.
                if (SupportFragmentManager.BackStackEntryCount <= 0)
                {
                    base.OnBackPressed();
                }
            }
        }
    }
}
