// Stand-in for the Android support libraries (v4 fragments, v7 AppCompat, design widgets) of
// Mono.Android: fragments run through their lifecycle with their host; transactions, the back
// stack, dialogs, pager and drawer keep their state; only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>
    /// Imitates the support fragments, AppCompat and design widgets. Fragments step through their
    /// lifecycle as their FragmentManager follows the host activity's state. Transactions queue
    /// their adds, removes and replaces and keep them on a back stack, so a pop can undo them. The
    /// dialogs, pager, drawer and snackbar keep only enough state to show what the user would see
    /// or press.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        internal const int Initial = 0, Created = 1, ViewCreated = 2, Resumed = 3;

        private FragmentManager m_ChildFragmentManager;
        private bool m_OnCreateCalled;

        internal int State { get; set; }
        internal int ContainerId { get; set; }

        public Android.App.Activity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => m_ChildFragmentManager ?? (m_ChildFragmentManager = new FragmentManager((FragmentActivity)Activity, this));
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool HasOptionsMenu { get; set; }
        public bool IsResumed => State == Resumed;
        public Resources Resources => Activity.Resources;

        /// <summary>Permissions are granted; the answer comes as on a device, after the request.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
            => Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));

        /// <summary>Takes the fragment up or down its lifecycle, one step at a time.</summary>
        internal void MoveToState(int target, ViewGroup container)
        {
            while (State < target)
            {
                if (State == Initial)
                {
                    if (!m_OnCreateCalled)
                        OnCreate(null);
                    m_OnCreateCalled = true;
                }
                else if (State == Created)
                {
                    PerformCreateView(container);
                    OnActivityCreated(null);
                    OnStart();
                }
                else
                {
                    OnResume();
                    Console.WriteLine("fragment: " + GetType().Name);
                }
                State++;
                m_ChildFragmentManager?.MoveToState(State);
            }
            while (State > target)
            {
                State--;
                m_ChildFragmentManager?.MoveToState(State);
                if (State == ViewCreated)
                {
                    OnPause();
                }
                else if (State == Created)
                {
                    OnStop();
                    OnDestroyView();
                    View?.Parent?.RemoveView(View);
                    View = null;
                    OnViewDestroyed();
                }
                else
                {
                    OnDestroy();
                }
            }
        }

        internal virtual void PerformCreateView(ViewGroup container)
        {
            View = OnCreateView(new LayoutInflater(Activity), container, null);
            if (View != null)
                container?.AddView(View);
        }

        internal virtual void OnViewDestroyed() { }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager m_Manager;
        internal readonly List<KeyValuePair<Fragment, bool>> Ops = new List<KeyValuePair<Fragment, bool>>();
        internal readonly List<Fragment> Removed = new List<Fragment>();

        internal FragmentTransaction(FragmentManager manager)
        {
            m_Manager = manager;
        }

        internal string BackStackName { get; private set; }
        internal bool IsAddedToBackStack { get; private set; }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.ContainerId = containerViewId;
            fragment.Tag = tag;
            Ops.Add(new KeyValuePair<Fragment, bool>(fragment, true));
            return this;
        }

        /// <summary>Removes what the container holds, then adds the fragment to it.</summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            Ops.Add(new KeyValuePair<Fragment, bool>(new ReplaceMarker(containerViewId), false));
            return Add(containerViewId, fragment, tag);
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            Ops.Add(new KeyValuePair<Fragment, bool>(fragment, false));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            IsAddedToBackStack = true;
            BackStackName = name;
            return this;
        }

        /// <summary>
        /// Always returns 0, while the real Commit returns the back stack entry's id, or a negative
        /// number when the transaction was not added to the back stack.
        /// </summary>
        public int Commit()
        {
            Looper.MainLooper.Post(() => m_Manager.Execute(this));
            return 0;
        }

        public void CommitNow() => m_Manager.Execute(this);

        internal class ReplaceMarker : Fragment
        {
            public ReplaceMarker(int container)
            {
                ContainerId = container;
            }
        }
    }

    /// <summary>
    /// The fragments of an activity, or of a fragment, with their back stack. Fragments follow the
    /// state of their host.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        private readonly FragmentActivity m_Activity;
        private readonly Fragment m_Parent;
        private readonly List<Fragment> m_Added = new List<Fragment>();
        private readonly List<FragmentTransaction> m_BackStack = new List<FragmentTransaction>();
        private int m_HostState;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            m_Activity = activity;
            m_Parent = parent;
        }

        public IList<Fragment> Fragments => m_Added.ToList();
        public int BackStackEntryCount => m_BackStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => m_Added.FirstOrDefault(f => f.Tag == tag);

        public void PopBackStack(string name, int flags) => Looper.MainLooper.Post(() => PopBackStackImmediate(name, flags));

        public bool PopBackStackImmediate() => m_BackStack.Count > 0 && PopBackStackImmediate(m_BackStack.Last(), PopBackStackInclusive);

        /// <summary>Undoes the transactions above the named one, and it too when inclusive.</summary>
        public bool PopBackStackImmediate(string name, int flags)
        {
            var record = m_BackStack.LastOrDefault(t => t.BackStackName == name);
            return record != null && PopBackStackImmediate(record, flags);
        }

        internal bool PopBackStackImmediate(FragmentTransaction record, int flags)
        {
            var index = m_BackStack.IndexOf(record) + ((flags & PopBackStackInclusive) != 0 ? 0 : 1);
            if (index < 0 || index >= m_BackStack.Count)
                return false;
            while (m_BackStack.Count > index)
            {
                var top = m_BackStack.Last();
                m_BackStack.Remove(top);
                foreach (var op in top.Ops.Where(o => !(o.Key is FragmentTransaction.ReplaceMarker)).Reverse())
                {
                    if (op.Value)
                        Detach(op.Key, true);
                    else
                        Attach(op.Key);
                }
                foreach (var removed in top.Removed)
                    Attach(removed);
            }
            return true;
        }

        internal FragmentTransaction RecordOf(Fragment fragment) => m_BackStack.LastOrDefault(t => t.Ops.Any(o => o.Key == fragment && o.Value));

        internal void Execute(FragmentTransaction transaction)
        {
            foreach (var op in transaction.Ops)
            {
                if (op.Key is FragmentTransaction.ReplaceMarker marker)
                {
                    foreach (var old in m_Added.Where(f => f.ContainerId == marker.ContainerId).ToList())
                    {
                        transaction.Removed.Add(old);
                        Detach(old, !transaction.IsAddedToBackStack);
                    }
                }
                else if (op.Value)
                {
                    Attach(op.Key);
                }
                else
                {
                    Detach(op.Key, !transaction.IsAddedToBackStack);
                }
            }
            if (transaction.IsAddedToBackStack)
                m_BackStack.Add(transaction);
        }

        private void Attach(Fragment fragment)
        {
            if (m_Added.Contains(fragment))
                return;
            fragment.FragmentManager = this;
            fragment.Activity = m_Activity;
            m_Added.Add(fragment);
            fragment.MoveToState(m_HostState, Container(fragment));
        }

        private void Detach(Fragment fragment, bool destroy)
        {
            if (!m_Added.Remove(fragment))
                return;
            fragment.MoveToState(destroy ? Fragment.Initial : Fragment.Created, null);
        }

        /// <summary>Moves every fragment to the host's new state.</summary>
        internal void MoveToState(int state)
        {
            m_HostState = state;
            foreach (var fragment in m_Added.ToList())
                fragment.MoveToState(state, Container(fragment));
        }

        private ViewGroup Container(Fragment fragment)
        {
            if (fragment.ContainerId == 0)
                return null;
            var root = m_Parent != null ? m_Parent.View : m_Activity.ContentView;
            return root?.FindViewById<ViewGroup>(fragment.ContainerId)
                ?? (m_HostState < Fragment.ViewCreated ? null : throw new InvalidOperationException("No view found for id 0x" + fragment.ContainerId.ToString("x")));
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager m_SupportFragmentManager;

        public FragmentManager SupportFragmentManager => m_SupportFragmentManager ?? (m_SupportFragmentManager = new FragmentManager(this, null));

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.MoveToState(Fragment.ViewCreated);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.MoveToState(Fragment.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.MoveToState(Fragment.ViewCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.MoveToState(Fragment.Initial);
        }

        /// <summary>Pops the fragment back stack, or finishes when it is empty.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                Finish();
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public void Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            transaction.Commit();
        }

        /// <summary>Pops the back stack entry that showed it, or removes it.</summary>
        public void Dismiss()
        {
            if (FragmentManager == null || !FragmentManager.Fragments.Contains(this))
                return;
            // Both branches run at once; the real Dismiss commits the pop or the removal to run
            // later.
            var record = FragmentManager.RecordOf(this);
            if (record != null)
                FragmentManager.PopBackStackImmediate(record, FragmentManager.PopBackStackInclusive);
            else
                FragmentManager.BeginTransaction().Remove(this).CommitNow();
        }

        internal override void PerformCreateView(ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog.DismissEvent += (s, e) => Looper.MainLooper.Post(Dismiss);
            base.PerformCreateView(null);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog.Show();
        }

        internal override void OnViewDestroyed()
        {
            Dialog?.Dismiss();
            Dialog = null;
        }
    }

    public static class ActivityCompat
    {
        /// <summary>
        /// Always false, while on a device it can be true after the user has denied a permission.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;

        /// <summary>Permissions are granted; the answer comes as on a device, after the request.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
            => Looper.MainLooper.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Every permission the app asks for is granted on this device.</summary>
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }

    /// <summary>Shares a file through a content URI of a provider the manifest declares.</summary>
    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            // Only the authority is checked; the real FileProvider also throws when the file lies
            // outside the paths the provider's meta-data names.
            if (!PackageManager.Manifest.Descendants("provider").Any(p => (string)p.Attribute(android + "authorities") == authority))
                throw new ArgumentException("Couldn't find meta-data for provider with authority " + authority);
            return Android.Net.Uri.ForContent(authority, file);
        }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);
        public virtual void FinishUpdate(ViewGroup container) { }
        public abstract Java.Lang.ICharSequence GetPageTitleFormatted(int position);
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter m_Adapter;

        public ViewPager(Context context) : base(context) { }

        public int CurrentItem { get; set; }

        /// <summary>Setting the adapter makes its pages.</summary>
        public PagerAdapter Adapter
        {
            get { return m_Adapter; }
            // Every page is made at once, while a real ViewPager makes only the current page and
            // its neighbours; a null adapter, which a real ViewPager accepts, throws here.
            set
            {
                m_Adapter = value;
                for (int i = 0; i < value.Count; i++)
                    value.InstantiateItem(this, i);
                value.FinishUpdate(this);
            }
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public interface IDrawerListener
    {
        void OnDrawerOpened(View drawerView);
    }

    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> m_Listeners = new List<IDrawerListener>();
        private bool m_Open;

        public DrawerLayout(Context context) : base(context) { }

        public void AddDrawerListener(IDrawerListener listener) => m_Listeners.Add(listener);

        public void RemoveDrawerListener(IDrawerListener listener) => m_Listeners.Remove(listener);

        /// <summary>
        /// The gravity is ignored.
        /// </summary>
        public bool IsDrawerOpen(int gravity) => m_Open;

        /// <summary>
        /// The drawer opens at once and listeners hear of it immediately, while a real drawer first
        /// slides open.
        /// </summary>
        public void OpenDrawer(int gravity)
        {
            m_Open = true;
            foreach (var listener in m_Listeners.ToList())
                listener.OnDrawerOpened(this);
        }

        public void CloseDrawers() => m_Open = false;
    }
}

namespace Android.Support.V7.App
{
    using View = Android.Views.View;

    public class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        /// <summary>
        /// The toolbar is ignored; a new empty action bar is set.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar();
    }

    public class ActionBarDrawerEventArgs : EventArgs
    {
        public ActionBarDrawerEventArgs(View drawerView)
        {
            DrawerView = drawerView;
        }

        public View DrawerView { get; private set; }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.IDrawerListener
    {
        /// <summary>
        /// All arguments are ignored; the toggle only passes drawer openings on as DrawerOpened.
        /// </summary>
        public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }

        public event EventHandler<ActionBarDrawerEventArgs> DrawerOpened;

        public void OnDrawerOpened(View drawerView) => DrawerOpened?.Invoke(this, new ActionBarDrawerEventArgs(drawerView));

        public void SyncState() { }

        public void OnConfigurationChanged(Configuration newConfig) { }
    }

    /// <summary>
    /// A dialog with a title, a message or items or a view, and buttons. A button dismisses the
    /// dialog after its handler, unless the code took over its clicks.
    /// </summary>
    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> m_Buttons = new Dictionary<int, Button>();
        private readonly Dictionary<int, EventHandler<DialogClickEventArgs>> m_Handlers = new Dictionary<int, EventHandler<DialogClickEventArgs>>();

        private AlertDialog(Context context) : base(context) { }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string[] Items { get; private set; }
        public View View { get; private set; }
        public IEnumerable<Button> Buttons => m_Buttons.OrderBy(b => b.Key).Select(b => b.Value);

        public Button GetButton(int whichButton) => m_Buttons.TryGetValue(whichButton, out var button) ? button : null;

        /// <summary>Presses a button, as the user does.</summary>
        public void Press(DialogButtonType which)
        {
            var button = GetButton((int)which);
            if (button == null)
                return;
            if (button.HasClickHandlers)
            {
                button.PerformClick();
                return;
            }
            m_Handlers[(int)which]?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
        }

        protected override void OnShown()
        {
            var parts = new[] { Title, Message, Items == null ? null : string.Join(", ", Items) }.Concat(Buttons.Select(b => "[" + b.Text + "]"));
            Console.WriteLine("dialog: " + string.Join(" | ", parts.Where(p => !string.IsNullOrEmpty(p))));
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog m_Dialog;

            public Builder(Context context)
            {
                m_Dialog = new AlertDialog(context);
            }

            private Resources Resources => m_Dialog.Context.Resources;

            public Builder SetTitle(string title) { m_Dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(Resources.GetString(titleId));
            public Builder SetMessage(string message) { m_Dialog.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(Resources.GetString(messageId));
            public Builder SetView(View view) { m_Dialog.View = view; return this; }

            /// <summary>
            /// The handler is ignored, so choosing an item never calls it, while a real dialog
            /// calls it and then dismisses.
            /// </summary>
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                m_Dialog.Items = items;
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, Resources.GetString(textId), handler);
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, Resources.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            private Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                m_Dialog.m_Buttons[(int)which] = new Button(m_Dialog.Context) { Text = text };
                m_Dialog.m_Handlers[(int)which] = handler;
                return this;
            }

            /// <summary>
            /// Returns the same dialog on every call, while the real builder makes a new one each
            /// time.
            /// </summary>
            public AlertDialog Create() => m_Dialog;

            public AlertDialog Show()
            {
                m_Dialog.Show();
                return m_Dialog;
            }
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
    }
}

namespace Android.Support.V7.View
{
    /// <summary>The namespace of the v7 view helpers; the app calls none of them.</summary>
    internal static class Namespace
    {
    }
}

namespace Android.Support.Graphics.Drawable
{
    public class VectorDrawableCompat : Android.Graphics.Drawables.Drawable
    {
        /// <summary>
        /// The resources, id and theme are ignored: an empty drawable is always returned.
        /// </summary>
        public static VectorDrawableCompat Create(Resources res, int resId, Resources.Theme theme) => new VectorDrawableCompat();
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
    }

    /// <summary>Prints what the user would read.</summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;

        private readonly string m_Text;

        private Snackbar(string text)
        {
            m_Text = text;
        }

        /// <summary>
        /// The duration is ignored.
        /// </summary>
        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view.Resources.GetString(resId));

        /// <summary>
        /// The action is ignored and never shown, so its handler never runs.
        /// </summary>
        public Snackbar SetAction(int resId, Action<View> clickHandler) => this;

        public void Show() => Console.WriteLine("snackbar: " + m_Text);
    }

    /// <summary>The drawer's menu, inflated from the layout's app:menu.</summary>
    public class NavigationView : FrameLayout
    {
        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context)
        {
            var menu = attrs.GetAttributeValue(null, "menu");
            if (menu != null)
                new MenuInflater(context).Inflate(context.Resources.GetReferencedId(menu), Menu);
        }

        public IMenu Menu { get; } = new Android.Views.Menu();
        public IOnNavigationItemSelectedListener Listener { get; private set; }

        public void SetNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => Listener = listener;
    }

    public class TabLayout : FrameLayout
    {
        public TabLayout(Context context) : base(context) { }

        public Android.Support.V4.View.ViewPager ViewPager { get; private set; }

        /// <summary>
        /// Only the pager is kept; no tabs are made from its page titles, unlike a real TabLayout.
        /// </summary>
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager) => ViewPager = viewPager;
    }
}
