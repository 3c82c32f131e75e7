/*
 * Implements IBarcodeScanner by launching BarcodePickerActivity for a result and turning that
 * result into a task. ScanAsync keeps one pending TaskCompletionSource at a time and passes the
 * pattern and manual-input text as intent extras. It can also link a cancellation token that
 * finishes the activity. ProcessMvxIntentResult sends the matching request code to
 * ManageResultAsync, which clears the pending state and completes the task with the scanned value,
 * a manual-input request, an empty value or a cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Braretix.XpressCompanion.Plugins.Shared.Logging;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Droid.Views;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    class BarcodeScannerImpl : MvxAndroidTask, IBarcodeScanner
    {
        // Constants
        public const int ScanRequestId = 10;

        /// <summary>
        /// The extra keys are shared with BarcodePickerActivity, and both sides must use the same
        /// strings.
        /// </summary>
        public const string ValuePatternKey = "BarcodePickerBarcodePattern";
        public const string ManualInputTextKey = "ManualInputText";
        public const string ScanResultKey = "BarcodePickerActivityResult";

        // Private members
        TaskCompletionSource<BarcodeScanResponse> m_TCS;
        IDisposable m_CancellationRegistration;

        // Methods
        public BarcodeScannerImpl()
        {

        }

        /// <summary>
        /// The single string is the manual-input text; no pattern is applied.
        /// </summary>
        public Task<BarcodeScanResponse> ScanAsync(string manualInputText)
        {
            return ScanAsync(manualInputText, CancellationToken.None);
        }

        public Task<BarcodeScanResponse> ScanAsync(string valuePattern, string manualInputText)
        {
            return ScanAsync(valuePattern, manualInputText, CancellationToken.None);
        }

        public Task<BarcodeScanResponse> ScanAsync(string manualInputText, CancellationToken token)
        {
            return ScanAsync(string.Empty, manualInputText, token);
        }

        public Task<BarcodeScanResponse> ScanAsync(string valuePattern, string manualInputText, CancellationToken token)
        {
            // m_TCS is cleared when the activity result arrives, so a second call before that
            // throws.
            if (m_TCS != null)
            {
                throw new InvalidOperationException("Only one scan at a time is allowed.");
            }

            var tcs = m_TCS = new TaskCompletionSource<BarcodeScanResponse>();
            var intent = new Android.Content.Intent(Android.App.Application.Context, typeof(BarcodePickerActivity));
            intent.PutExtra(ValuePatternKey, valuePattern);
            intent.PutExtra(ManualInputTextKey, manualInputText);

            StartActivityForResult(ScanRequestId, intent);

            // Without a token, no registration is kept, and ManageResultAsync then reports backing
            // out as an empty response rather than a cancellation.
            if (token != CancellationToken.None)
            {
                // Cancelling completes the task as cancelled and then finishes the activity. m_TCS
                // stays set until the activity's result arrives, so a new scan is refused until
                // then.
                m_CancellationRegistration = token.Register(() =>
                {
                    if (tcs.TrySetCanceled() == true)
                    {
                        LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Info, "Barcode scanning canceled from cancellation token");
                        DoOnActivity(activity => activity.FinishActivity(ScanRequestId), true);
                    }
                });
            }

            return tcs.Task;
        }

        protected override void ProcessMvxIntentResult(MvxIntentResultEventArgs result)
        {
            if (result.RequestCode == ScanRequestId)
            {
                // The returned task is not awaited; failures are passed to the scan's task inside
                // it.
                ManageResultAsync(result);
            }
            // Base handling runs for every result, including scan results.
            base.ProcessMvxIntentResult(result);
        }

        Task ManageResultAsync(MvxIntentResultEventArgs result)
        {
            // The scan's task source and token registration are taken and cleared here, before its
            // task completes, so the caller may start a new scan as soon as it has this result.
            var tcs = m_TCS;
            var cancellationRegistration = m_CancellationRegistration;
            m_TCS = null;
            m_CancellationRegistration = null;

            // The task is completed on a thread-pool thread.
            return Task.Run(() =>
            {
                try
                {
                    if (result.ResultCode == Result.Ok)
                    {
                        var barcodeValue = string.Empty;
                        // An Ok result with no extra yields an empty value.
                        if (result.Data != null && result.Data.HasExtra(BarcodeScannerImpl.ScanResultKey) == true)
                        {
                            barcodeValue = result.Data.GetStringExtra(BarcodeScannerImpl.ScanResultKey);
                        }

                        LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Info, "Barcode scanning completed (result=" + barcodeValue + ").");
                        // An empty value, as sent by the manual-input action, sets
                        // manualInputRequested: "" gives true, "ABC" gives false.
                        tcs.TrySetResult(new BarcodeScanResponse()
                        {
                            barcodeValue = barcodeValue,
                            manualInputRequested = string.IsNullOrEmpty(barcodeValue) // If barcode is empty, manual input has been requested
                        });
                    }
                    else
                    {
                        LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Info, "Barcode scanning canceled.");
                        // Any non-Ok result, such as backing out, completes as cancelled when the
                        // caller gave a token. Otherwise it completes as an empty response with
                        // manualInputRequested left at its default.
                        if (cancellationRegistration != null)
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            tcs.TrySetResult(new BarcodeScanResponse()
                            {
                                barcodeValue = string.Empty
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    tcs.TrySetException(ex);
                }
                finally
                {
                    // The token registration is disposed whatever the outcome.
                    cancellationRegistration?.Dispose();
                }
            });
        }
    }
}
