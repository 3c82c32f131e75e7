/*
 * Launcher splash activity that also opens CSV files handed to the app by file or content URI. On
 * create it registers the crash manager and shows the splash layout. When MvvmCross finishes
 * initializing, ProcessIntent runs before the base completion, so any import is set up before the
 * first navigation. For an accepted file, it points the import manager's stream factory at the
 * file and sets a start hint asking for a device list import. TriggerFirstNavigate passes that
 * hint, or null, to the app start.
 */
using System.IO;
using Android.OS;
using Android.App;
using Android.Content;

using MvvmCross.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.File;

using HockeyApp.Android;

using Braretix.XpressCompanion.Core;
using Braretix.XpressCompanion.Core.Services.Import;

using File = Java.IO.File;

namespace Braretix.XpressCompanion.Droid
{
    [Activity(Label = "@string/app_name", MainLauncher = true, NoHistory = true, Icon = "@drawable/ic_app_icon", Theme = "@style/AppTheme.Splash")]
    [IntentFilter(new[] { Intent.ActionView, Intent.ActionEdit }, DataMimeTypes = new string[] { "text/csv", "text/comma-separated-values" }, DataSchemes = new string[] { "content" }, DataPathPattern = ".*\\\\.csv", Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionView, Intent.ActionEdit }, DataMimeTypes = new string[] { "text/csv", "text/comma-separated-values" }, DataSchemes = new string[] { "file" }, DataPathPattern = ".*\\\\.csv", Categories = new[] { Intent.CategoryDefault }, DataHost = "*")]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public const string HockeyAppID = "YOUR-HOCKEYAPP-APP-ID";

        private class XpressCompanionCrashManagerListener : CrashManagerListener
        {
            private const int DefaultMaxRetryAttempts = 3;

            public override int MaxRetryAttempts
            {
                get
                {
                    return DefaultMaxRetryAttempts;
                }
            }

            public override bool ShouldAutoUploadCrashes()
            {
                // Crash reports are uploaded without asking the user first.
                return true;
            }
        }

        AppStartHint m_AppStartHint = null;

        // The base gets 0 as its layout id; the splash layout is set in OnCreate instead.
        public SplashScreen()
            : base(0)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            CrashManager.Register(this, HockeyAppID, new XpressCompanionCrashManagerListener());
            SetContentView(LayoutInflater.Inflate(Resource.Layout.activity_splashscreen, null));
        }

        public override void InitializationComplete()
        {
            this.ProcessIntent();

            base.InitializationComplete();
        }

        // Any scheme other than file or content, or a file of the app's own data folder, leaves the
        // hint null and starts the app normally.
        void ProcessIntent()
        {
            // Check if we need to process an Intent
            if ( this.Intent.Scheme == "file")
            {
                var importFile = new File(this.Intent.Data.Path);
                // A file in this app's own data folder is neither shared nor imported; the app then
                // starts normally.
                if (importFile.CanonicalPath.StartsWith(new File(ApplicationInfo.DataDir).CanonicalPath + "/"))
                {
                    return;
                }

                importFile.SetReadable(true, false);

                // Only the factory is stored, so the file is opened when the import runs, not
                // here.
                ImportManager.StreamFactoryFunc = () => { return Mvx.Resolve<MvxFileStoreBase>().OpenRead(importFile.Path); };
                m_AppStartHint = new AppStartHint() { ShouldImportDeviceList = true };
            }
            else if (this.Intent.Scheme == "content")
            {
                // A content URI has no file path, so it is read through the content resolver.
                ImportManager.StreamFactoryFunc = () => { return ContentResolver.OpenInputStream(Intent.Data); };
                m_AppStartHint = new AppStartHint() { ShouldImportDeviceList = true };
            }
        }

        protected override void TriggerFirstNavigate()
        {
            // The hint stays null unless ProcessIntent set it, and the app then starts normally.
            Mvx.Resolve<IMvxAppStart>().Start(m_AppStartHint);
        }
    }
}
