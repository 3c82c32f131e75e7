// Stand-in for Android.App of Mono.Android: activities (run by ActivityThread), the application
// context and dialogs; only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [Flags]
    public enum PopBackStackFlags
    {
        None = 0,
        Inclusive = 1
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; private set; }
        public string[] Categories { get; set; }
        public string[] DataMimeTypes { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataPathPattern { get; set; }
        public string DataHost { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The application context. Start sets up the app (its assembly's Resource class and files
    /// beside it) and the main thread.
    /// </summary>
    public class Application : ContextWrapper
    {
        public static Context Context { get; private set; }
        internal static Assembly AppAssembly { get; private set; }

        public static void Start(Assembly appAssembly)
        {
            AppAssembly = appAssembly;
            Context = new Application();
            Looper.Prepare();
        }
    }

    public class Activity : ContextThemeWrapper
    {
        private View m_ContentView;
        private readonly Dictionary<int, View> m_ViewsMadeOnUse = new Dictionary<int, View>();

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public View ContentView => m_ContentView;
        internal Activity Caller { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }
        internal bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true;

        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public ApplicationInfo ApplicationInfo => new ApplicationInfo { LabelRes = Resources.GetIdentifier("app_name", "string", PackageName), DataDir = Device.Folder("data") };
        /// <summary>
        /// Always null in this stub; on Android it gives the view that has focus, and null only
        /// when none does.
        /// </summary>
        public View CurrentFocus => null;

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => m_ContentView = view;

        /// <summary>The view of that id in the content, or one made on first use.</summary>
        public View FindViewById(int id) => FindViewById<View>(id);

        /// <summary>
        /// A missing id gives a new view of type T, made once per id and kept, where Android
        /// returns null.
        /// </summary>
        public T FindViewById<T>(int id) where T : View
        {
            var view = m_ContentView?.FindViewById<T>(id);
            if (view != null)
                return view;
            if (!m_ViewsMadeOnUse.TryGetValue(id, out var made))
                m_ViewsMadeOnUse[id] = made = (View)Activator.CreateInstance(typeof(T), this);
            made.Id = id;
            return (T)made;
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.IsMainThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        /// <summary>Finishes the activity this one started with that request code.</summary>
        public void FinishActivity(int requestCode)
        {
            foreach (var started in ActivityThread.Activities.Where(a => a.Caller == this && a.RequestCode == requestCode).ToList())
                started.Finish();
        }

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.Start(intent, this, requestCode);

        /// <summary>
        /// Registers nothing and gives null, where Android registers the receiver and returns any
        /// sticky broadcast that matches the filter.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => null;

        internal void PerformCreate()
        {
            // The saved state is always null here, where Android passes a bundle when the activity
            // is recreated.
            OnCreate(null);
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
            OnPostResume();
        }

        internal void PerformPause() => OnPause();

        internal void PerformDestroy()
        {
            OnStop();
            OnDestroy();
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual void OnBackPressed() => Finish();
    }

    /// <summary>
    /// A dialog window; Show and Dismiss keep the list of shown dialogs, the one on top last.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> m_Shown = new List<Dialog>();

        public static IReadOnlyList<Dialog> Shown => m_Shown;

        public event EventHandler DismissEvent;

        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }
        public bool IsShowing => m_Shown.Contains(this);

        public virtual void Show()
        {
            if (!IsShowing)
            {
                m_Shown.Add(this);
                OnShown();
            }
        }

        protected virtual void OnShown() { }

        public void Dismiss()
        {
            if (m_Shown.Remove(this))
                DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
