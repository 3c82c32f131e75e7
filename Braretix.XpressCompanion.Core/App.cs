/*
 * Sets up the app when MvvmCross initializes it and picks the first screen. Initialize registers
 * every creatable type whose name ends in "Service" as a lazy singleton under its interfaces. It
 * also registers AppStart and the shared dialog instance, then passes the resolved start to
 * RegisterAppStart. AppStart.Start opens the import screen when its hint asks for an import, and
 * the device list otherwise.
 */
using Acr.UserDialogs;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using Braretix.XpressCompanion.Core.ViewModels;
using Braretix.XpressCompanion.Core.ViewModels.Edition;

namespace Braretix.XpressCompanion.Core
{
    public class App : MvvmCross.Core.ViewModels.MvxApplication
    {
		public override void Initialize ()
		{
			base.Initialize ();
            // The registration is lazy, so each service is built on its first Resolve, not here.
            this.CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            Mvx.ConstructAndRegisterSingleton<IMvxAppStart, AppStart> ();

            Mvx.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);

            var appStart = Mvx.Resolve<IMvxAppStart>();
            RegisterAppStart(appStart);
        }
    }

    internal class AppStart : MvxNavigatingObject, IMvxAppStart
    {
        public void Start(object hint = null)
        {
            // A null hint, or a hint of any other type, gives null here, so the device list is
            // shown.
            var appStartHint = (hint as AppStartHint);
            if (appStartHint != null && appStartHint.ShouldImportDeviceList)
            {
                this.ShowViewModel<ImportListViewModel>();
                return;
            }
            
            this.ShowViewModel<DeviceListViewModel>();
        }
    }

    public class AppStartHint
    {
        public bool ShouldImportDeviceList { get; set; }
    }
}
