/*
 * Wires the Android side of the MvvmCross app at startup. It creates the core app, builds the
 * redirecting presenter and registers it as a singleton. At the last init step it swaps in the
 * external storage file store and the chooser-based email task.
 */
using Android.Content;

using Acr.UserDialogs;

using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Email;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Core.ViewModels;

using Braretix.XpressCompanion.Core;
using Braretix.XpressCompanion.Droid.Presenters;
using Braretix.XpressCompanion.Droid.Plugin;

namespace Braretix.XpressCompanion.Droid
{
	public class Setup : MvxAppCompatSetup
	{
		public Setup(Context applicationContext)
			: base(applicationContext)
		{
		}

		protected override IMvxApplication CreateApp()
		{
			return new Core.App();
		}

		protected override IMvxAndroidViewPresenter CreateViewPresenter()
		{
			// The instance registered for injection is the one returned to MvvmCross, so both share
			// its state.
			var presenter = new ViewPagerRedirectPresenter(AndroidViewAssemblies);
			Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);

			return presenter;
		}

		protected override void InitializeLastChance()
		{
			base.InitializeLastChance();

			// Both are registered as factories, so each resolve builds a new instance.
			Mvx.RegisterType<MvxFileStoreBase>(() => { return new ExternalStorageFileStore(); });
			Mvx.RegisterType<IMvxComposeEmailTaskEx>(() => { return new GmailCompatMvxComposeEmailTask(); });

			// The activity is looked up at each use, so dialogs attach to whatever activity is on
			// top then.
			UserDialogs.Init(() => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
		}
	}
}
