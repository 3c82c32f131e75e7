/*
 * Gives each screen fragment a shared lifecycle. OnCreateView inflates the layout named by
 * FragmentId with MvvmCross binding. If that layout holds a toolbar, it becomes the activity's
 * action bar and gets a drawer toggle hooked into the host's drawer layout. The toggle is synced
 * in OnActivityCreated, updated in OnConfigurationChanged and unhooked in OnDestroyView. All three
 * first check the toolbar field, since the toggle exists only when a toolbar was found. On resume,
 * a fragment with a menu id announces itself through the messenger. The soft keyboard is hidden on
 * pause and when the drawer opens. The generic subclass exposes a typed view model.
 */
using System;

using Android.Views;
using Android.Content;

using Android.Runtime;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Binding.Droid.BindingContext;

using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Droid.Activities;
using Braretix.XpressCompanion.Droid.Fragments.Messages;
using Android.Views.InputMethods;
using MvvmCross.Plugins.Messenger;
using Android.Support.V7.App;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace Braretix.XpressCompanion.Droid.Fragments
{
    public abstract class BaseFragment : MvxFragment
    {
        protected abstract int FragmentId { get; }

        /// <summary>
        /// Subclasses return a drawer menu item id here; the default of -1 means OnResume sends no
        /// message.
        /// </summary>
        protected virtual int MenuResourceId { get { return NoMenuResourceId; } }

        private const int NoMenuResourceId = -1;

        protected string Title { get { return ParentActivity.Title; } set { ParentActivity.Title = value; } }
        /// <summary>
        /// A direct cast, so it throws if the fragment is attached to another activity type; Title
        /// and the toolbar setup depend on it.
        /// </summary>
        public MvxCachingFragmentCompatActivity ParentActivity { get { return ((MvxCachingFragmentCompatActivity)this.Activity); } }

        private Toolbar m_Toolbar;
        private MvxActionBarDrawerToggle m_DrawerToggle;

        protected BaseFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // RETROCOMPATIBILITY: Note we cannot user the ipml version of OnCreateView because there is a bug with backing fields in android 4.4
            base.OnCreateView(inflater, container, savedInstanceState);

            // The base call's result is dropped and the layout is inflated with binding, so its
            // bindings resolve against this fragment's view model.
            var view = this.BindingInflate(FragmentId, null);

            m_Toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            if (m_Toolbar != null)
            {
                ParentActivity.SetSupportActionBar(m_Toolbar);
                ParentActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // The host must implement INavigationActivity to supply the drawer layout the
                // toggle attaches to.
                m_DrawerToggle = new MvxActionBarDrawerToggle(base.Activity, (ParentActivity as INavigationActivity).DrawerLayout, m_Toolbar, Resource.String.drawer_open, Resource.String.drawer_close);
                m_DrawerToggle.DrawerOpened += OnDrawerOpened;

                (ParentActivity as INavigationActivity).DrawerLayout.AddDrawerListener(m_DrawerToggle);
            }

            return view;
        }

        /// <summary>
        /// The null-conditional call does nothing when the host is not a HostActivity.
        /// </summary>
        private void OnDrawerOpened(object sender, ActionBarDrawerEventArgs e)
        {
            (base.Activity as HostActivity)?.HideSoftKeyboard();
        }

        public override void OnResume()
        {
            base.OnResume();

            // For some fragments we need to update menu items ==> Let the HostActivity handle that by sending it a message
            if (MenuResourceId != NoMenuResourceId)
            {
                // Sent on every resume, so coming back to this fragment from another screen lets
                // the host update its menu again.
                Mvx.Resolve<IMvxMessenger>().Publish(new FragmentResumedMessage(this) { MenuResourceId = MenuResourceId });
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            // Hiding here keeps the keyboard from staying up over whatever screen comes next.
            HideSoftKeyboard();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (m_Toolbar != null)
            {
                // The toggle leaves the drawer's listeners with its view, so the drawer does not
                // keep one toggle per view ever created.
                m_DrawerToggle.DrawerOpened -= OnDrawerOpened;
                (ParentActivity as INavigationActivity).DrawerLayout.RemoveDrawerListener(m_DrawerToggle);
            }
        }


        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (m_Toolbar != null)
            {
                m_DrawerToggle.OnConfigurationChanged(newConfig);
            }
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (m_Toolbar != null)
            {
                // Runs after the activity exists, so the toggle icon matches whether the drawer is
                // open or closed.
                m_DrawerToggle.SyncState();
            }
        }

        public void HideSoftKeyboard()
        {
            // With no focused view there is no window token to pass, so nothing happens.
            if (Activity.CurrentFocus != null)
            {
                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
                Activity.CurrentFocus.ClearFocus();
            }
        }
    }

    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : BaseViewModel
    {
        public new TViewModel ViewModel
        {
            // A direct cast, so it throws if the bound view model is of another type.
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
