/*
 * Loads the barcode scanner plugin into MvvmCross during setup through its plugin loader.
 */
using Braretix.XpressCompanion.Plugins.BarcodeScanner;
using MvvmCross.Platform.Plugins;

namespace Braretix.XpressCompanion.Droid.Bootstrap
{
    public class DCBarcodeScannerPluginBootstrap 
        : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
