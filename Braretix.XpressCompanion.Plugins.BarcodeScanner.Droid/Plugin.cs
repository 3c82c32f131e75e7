/*
 * Registers BarcodeScannerImpl as the IBarcodeScanner implementation when MvvmCross loads this
 * plugin.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.RegisterType<IBarcodeScanner, BarcodeScannerImpl>();
        }
    }
}
