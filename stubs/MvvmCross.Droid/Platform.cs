// Stand-in for MvvmCross's Android platform: setup (IoC, plugins through the app's bootstrap
// actions, the app, the presenter), the splash screen, the view presenters, the main thread
// dispatcher, the current top activity, activity-result tasks, and the File and Sqlite plugins'
// Android sides. Only what the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Droid.Views;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>The view model type of a view: the type of its most derived ViewModel property.</summary>
    internal static class MvxViewModelTypes
    {
        public static Type Of(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.PropertyType.IsClass && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsGenericParameter)
                    return property.PropertyType;
            }
            return null;
        }
    }

    /// <summary>Shows each view model in the activity whose typed ViewModel it is.</summary>
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        internal const string LaunchKey = "MvxLaunchData";
        internal const string FragmentRequestKey = "MvxFragmentRequest";

        private static readonly Dictionary<string, MvxViewModelRequest> m_Requests = new Dictionary<string, MvxViewModelRequest>();
        private readonly Dictionary<Type, Type> m_ViewTypes = new Dictionary<Type, Type>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            foreach (var type in androidViewAssemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetCustomAttribute<MvxUnconventionalAttribute>() == null))
            {
                var viewModelType = MvxViewModelTypes.Of(type);
                if (viewModelType != null)
                    m_ViewTypes[viewModelType] = type;
            }
        }

        protected Type ViewTypeFor(Type viewModelType) => m_ViewTypes.TryGetValue(viewModelType, out var viewType) ? viewType : null;

        public virtual void Show(MvxViewModelRequest request) => ShowActivity(request);

        protected virtual void ShowActivity(MvxViewModelRequest request, MvxViewModelRequest fragmentRequest = null)
        {
            var activityType = ViewTypeFor(request.ViewModelType) ?? throw new InvalidOperationException("View type not found for " + request.ViewModelType);
            var intent = new Intent(Application.Context, activityType);
            Put(intent, LaunchKey, request);
            if (fragmentRequest != null)
                Put(intent, FragmentRequestKey, fragmentRequest);
            Application.Context.StartActivity(intent);
        }

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            var viewModel = (hint as MvxClosePresentationHint)?.ViewModelToClose;
            foreach (var activity in ActivityThread.Activities.Reverse())
            {
                if (activity is MvxCachingFragmentCompatActivity host && host.Close(viewModel))
                    return;
                if (activity is MvxAppCompatActivity view && view.ViewModel == viewModel)
                {
                    activity.Finish();
                    return;
                }
            }
        }

        private static void Put(Intent intent, string key, MvxViewModelRequest request)
        {
            var id = Guid.NewGuid().ToString();
            // The request stays in this static table under a fresh id and only the id goes into
            // the intent, where MvvmCross serializes the request into the extras; since
            // TakeRequest removes it on first read, a re-created activity or a restarted process
            // finds nothing.
            m_Requests[id] = request;
            intent.PutExtra(key, id);
        }

        /// <summary>The request an activity was started with, taken once.</summary>
        internal static MvxViewModelRequest TakeRequest(Intent intent, string key = LaunchKey)
        {
            var id = intent?.GetStringExtra(key);
            if (id == null || !m_Requests.TryGetValue(id, out var request))
                return null;
            m_Requests.Remove(id);
            return request;
        }
    }

    /// <summary>Runs the view presenter on the main thread.</summary>
    public class MvxAndroidViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxAndroidViewPresenter m_Presenter;

        public MvxAndroidViewDispatcher(IMvxAndroidViewPresenter presenter)
        {
            m_Presenter = presenter;
        }

        /// <summary>
        /// maskExceptions is ignored, so an exception from the action is never caught and logged as
        /// MvvmCross does when it is true; the action is also always queued, even on the main
        /// thread, where MvvmCross runs it at once, and the result is always true.
        /// </summary>
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            var activity = ActivityThread.Top;
            if (activity != null)
                activity.RunOnUiThread(action);
            else
                new Handler(Looper.MainLooper).Post(action);
            return true;
        }

        public bool ShowViewModel(MvxViewModelRequest request) => RequestMainThreadAction(() => m_Presenter.Show(request));

        public bool ChangePresentation(MvxPresentationHint hint) => RequestMainThreadAction(() => m_Presenter.ChangePresentation(hint));
    }

    /// <summary>Creates the app's Setup once, then completes the start on the main thread.</summary>
    public abstract class MvxSplashScreenActivity : Activity
    {
        private static MvxAndroidSetup m_Setup;

        /// <summary>
        /// resourceId is ignored and no splash layout is ever set, while MvvmCross's splash screen
        /// shows the layout given here.
        /// </summary>
        protected MvxSplashScreenActivity(int resourceId = 0)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (m_Setup == null)
            {
                var setupType = GetType().Assembly.GetTypes().First(t => typeof(MvxAndroidSetup).IsAssignableFrom(t) && !t.IsAbstract);
                m_Setup = (MvxAndroidSetup)Activator.CreateInstance(setupType, Application.Context);
                m_Setup.Initialize();
            }
            new Handler(Looper.MainLooper).Post(InitializationComplete);
        }

        public virtual void InitializationComplete() => TriggerFirstNavigate();

        protected virtual void TriggerFirstNavigate() => Mvx.Resolve<IMvxAppStart>().Start();
    }

    public abstract class MvxAndroidSetup
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        protected Context ApplicationContext { get; private set; }
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        /// <summary>Builds the IoC, loads the plugins, creates and initializes the app.</summary>
        public void Initialize()
        {
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager(".Droid"));
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            new MvxBootstrapRunner().Run(GetType().Assembly);
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton(presenter);
            var dispatcher = new MvxAndroidViewDispatcher(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.Initialize();
            InitializeLastChance();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvvmCross.Droid.Shared.Presenter.MvxFragmentsPresenter(AndroidViewAssemblies);

        protected virtual void InitializeLastChance() { }
    }
}

namespace MvvmCross.Droid.Shared.Presenter
{
    /// <summary>
    /// A view model whose view carries [MvxFragment] goes into its host activity, started first if
    /// it is not in front; any other to its activity.
    /// </summary>
    public class MvxFragmentsPresenter : MvxAndroidViewPresenter
    {
        public MvxFragmentsPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        public override void Show(MvxViewModelRequest request)
        {
            if (ViewTypeFor(request.ViewModelType)?.GetCustomAttribute<MvxFragmentAttribute>() != null)
                ShowFragment(request);
            else
                ShowActivity(request);
        }

        protected virtual void ShowFragment(MvxViewModelRequest request)
        {
            var fragmentType = ViewTypeFor(request.ViewModelType);
            var attribute = fragmentType.GetCustomAttribute<MvxFragmentAttribute>();
            if (ActivityThread.Top is MvxCachingFragmentCompatActivity host && !host.IsFinishing && host.GetType() == ViewTypeFor(attribute.ParentActivityViewModelType))
                host.Show(request, null, fragmentType, attribute);
            else
                ShowActivity(new MvxViewModelRequest(attribute.ParentActivityViewModelType, null, null, request.RequestedBy), request);
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext) : base(applicationContext)
        {
        }
    }
}

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    internal class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => ActivityThread.Top;
    }

    /// <summary>Starts an activity for a result and receives that result.</summary>
    public class MvxAndroidTask
    {
        protected void StartActivityForResult(int requestCode, Intent intent)
        {
            MvxIntentResultSource.Result += OnMvxIntentResultReceived;
            DoOnActivity(activity => activity.StartActivityForResult(intent, requestCode));
        }

        private void OnMvxIntentResultReceived(object sender, MvxIntentResultEventArgs e) => ProcessMvxIntentResult(e);

        protected virtual void ProcessMvxIntentResult(MvxIntentResultEventArgs result)
        {
            // The subscription is dropped here, in the overridable step, where MvvmCross drops it
            // in the handler before calling this method; an override that skips base stays
            // subscribed and receives every later result.
            MvxIntentResultSource.Result -= OnMvxIntentResultReceived;
        }

        protected void DoOnActivity(Action<Activity> action, bool ensureOnMainThread = true)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (ensureOnMainThread)
                activity.RunOnUiThread(() => action(activity));
            else
                action(activity);
        }
    }
}

namespace MvvmCross.Platform.Droid.Views
{
    public class MvxIntentResultEventArgs : EventArgs
    {
        public MvxIntentResultEventArgs(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; private set; }
        public Result ResultCode { get; private set; }
        public Intent Data { get; private set; }
    }

    /// <summary>Where activities hand the results they receive to the tasks waiting for them.</summary>
    public static class MvxIntentResultSource
    {
        public static event EventHandler<MvxIntentResultEventArgs> Result;

        internal static void Raise(MvxIntentResultEventArgs args) => Result?.Invoke(null, args);
    }
}

namespace MvvmCross.Plugins.File.Droid
{
    /// <summary>Files in the app's files folder.</summary>
    public class MvxAndroidFileStore : MvxFileStoreBase
    {
        protected override string FullPath(string path) => System.IO.Path.Combine(Application.Context.FilesDir.Path, path);
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<MvxFileStoreBase>(new MvxAndroidFileStore());
    }
}

namespace MvvmCross.Plugins.Sqlite.Droid
{
    /// <summary>Database files in the app's files folder.</summary>
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory(Application.Context.FilesDir.Path));
    }
}
