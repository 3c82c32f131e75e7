/*
 * EnsureLoaded asks the plugin manager resolved from Mvx to load the platform-specific adaptation
 * keyed to PluginLoader, and Instance offers one shared loader.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner
{
    public class PluginLoader
        : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            Mvx.Resolve<IMvxPluginManager>().EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
