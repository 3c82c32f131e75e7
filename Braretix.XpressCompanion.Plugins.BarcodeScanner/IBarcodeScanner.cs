/*
 * Declares the asynchronous barcode scanning contract. Four ScanAsync overloads add an optional
 * value pattern and cancellation token, and each yields a response holding the scanned value and a
 * manual-input-requested flag.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner
{
    public struct BarcodeScanResponse
    {
        public string barcodeValue;
        public bool manualInputRequested;
    }

    public interface IBarcodeScanner
    {
        Task<BarcodeScanResponse> ScanAsync(string manualInputText);
        Task<BarcodeScanResponse> ScanAsync(string valuePattern, string manualInputText);
        Task<BarcodeScanResponse> ScanAsync(string manualInputText, CancellationToken token);
        Task<BarcodeScanResponse> ScanAsync(string valuePattern, string manualInputText, CancellationToken token);
    }
}
