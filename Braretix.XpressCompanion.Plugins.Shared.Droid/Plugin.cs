/*
 * MvvmCross plugin that binds shared logging and resource-loading interfaces to their Android
 * implementations.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace Braretix.XpressCompanion.Plugins.Shared.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // RegisterType builds a fresh implementation instance on every resolve rather than
            // sharing one.
            Mvx.RegisterType<Shared.Logging.ILogger, Droid.Logging.LoggerImpl>();
            Mvx.RegisterType<Shared.Resources.IResourceLoader, Droid.IoCResources.ResourceLoaderImpl>();
        }
    }
}
