/*
 * Runs a portrait camera scanner that returns the first accepted QR code value to its caller as
 * the activity result. OnCreate reads the pattern and manual-input text from the intent, wires the
 * preview, tracker manager and gesture detectors, then requests camera permission or builds the
 * camera source. OnResume starts the preview and OnPause stops it. Detections flow through
 * BarcodeTrackerFactory and BarcodeTrackerManager to SetScanResult, which vibrates, sets the
 * result and finishes. Taps force focus at the touched point and pinches snap zoom to the camera's
 * supported ratios, both only while the preview runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Gms.Common;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Braretix.Droid.Gms.Vision;
using Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid.Controls;
using Braretix.XpressCompanion.Plugins.Shared.Logging;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform.IoC;
using Nito.AsyncEx;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using CameraSource = Braretix.Droid.Gms.Vision.CameraSource;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    /// <summary>
    /// Portrait-only scanner screen; the metadata entry declares the barcode detector as a Mobile
    /// Vision dependency that Play services must provide.
    /// </summary>
    [MvxUnconventional]
    [Activity(Theme = "@style/BarcodeScannerTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    [MetaData("com.google.android.gms.vision.DEPENDENCIES", Value = "barcode")]
    class BarcodePickerActivity : MvxAppCompatActivity
    {
        // Internal classes
        class ZoomOnScaleGestureListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            Func<ScaleGestureDetector, bool> m_Callback;

            public ZoomOnScaleGestureListener(Func<ScaleGestureDetector, bool> callback)
            {
                m_Callback = callback;
            }

            /// <summary>
            /// Clears the callback when the bound object is disposed, so the listener stops
            /// referencing the activity's lambda.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                m_Callback = null;
                base.Dispose(disposing);
            }

            // Methods
            public override bool OnScale(ScaleGestureDetector detector)
            {
                // The callback's result becomes OnScale's; returning false makes the detector keep
                // accumulating the scale factor until a later event is handled.
                return m_Callback(detector);
            }

        }

        /// <summary>
        /// Adapts a bool callback to the camera source's auto-focus interface; ForceFocusAsync
        /// creates one per tap and receives whether focusing succeeded.
        /// </summary>
        class AutoFocusCallback : Java.Lang.Object, CameraSource.IAutoFocusCallback
        {
            // Private members
            Action<bool> m_Callback;

            // Methods
            public AutoFocusCallback(Action<bool> callback)
            {
                m_Callback = callback;
            }

            protected override void Dispose(bool disposing)
            {
                m_Callback = null;
                base.Dispose(disposing);
            }

            // Methods
            public void OnAutoFocus(bool success)
            {
                m_Callback(success);
            }
        }

        // Constants
        const int RequestCameraId = 0;
        /// <summary>
        /// Request code for the Play services error dialog shown by StartCameraSource.
        /// </summary>
        const int GooglePlayServicesErrorId = 9001;
        const float DefaultFps = 15.0f;
        /// <summary>
        /// Milliseconds that a successful tap-focus stays in place before continuous focus is
        /// restored.
        /// </summary>
        const int ForceFocusDuration = 5000;
        /// <summary>
        /// Ratio for no zoom; it is the pinch clamp floor and the level that needs no reapply when
        /// the preview restarts.
        /// </summary>
        const float MinZoomRatio = 1.0f;
        /// <summary>
        /// Pinch scale factors within this distance of 1.0, e.g. 0.995 or 1.008, are ignored.
        /// </summary>
        const float MinZoomScale = 0.01f;
        /// <summary>
        /// Minimum gap between applied zoom changes; ZoomPreview rejects requests that come sooner.
        /// </summary>
        const double MinZoomWaitMillis = 50.0;
        /// <summary>
        /// Vibration length in milliseconds when a barcode is scanned.
        /// </summary>
        const long VibrationDuration = 500;

        // Private members
        BarcodeTrackerManager m_TrackerManager;
        CameraSource m_CameraSource;
        /// <summary>
        /// True between the preview's started and stopped events; zoom and tap-focus do nothing
        /// while it is false.
        /// </summary>
        bool m_IsPreviewStarted;
        GestureDetector m_GestureDetector;
        /// <summary>
        /// Token source of the tap-focus in progress, or null; read and replaced only while holding
        /// m_ForceFocusCancellationLock.
        /// </summary>
        CancellationTokenSource m_ForceFocusCancellation;
        AsyncLock m_ForceFocusCancellationLock = new AsyncLock();
        ScaleGestureDetector m_ScaleGestureDetector;
        /// <summary>
        /// Supported zoom ratios, indexed the same way as the camera's zoom steps; the last entry
        /// serves as the pinch ceiling.
        /// </summary>
        List<float> m_ZoomRatios = new List<float>();
        /// <summary>
        /// Current zoom ratio, kept across pauses so it can be reapplied when the preview starts
        /// again.
        /// </summary>
        float m_ZoomLevel = MinZoomRatio;
        DateTime m_LastZoomTime = DateTime.MinValue;
        bool m_UseFlash = false;
        CameraSourcePreview m_Preview;
        FloatingActionButton m_FlashButton;
        /// <summary>
        /// Empty means the tracker factory gets no pattern and accepts every QR code.
        /// </summary>
        string m_BarcodeValuePattern = string.Empty;
        string m_ManualInputText;

        // Properties
        public BarcodeFormat BarcodeTypes
        {
            // Only QR codes are detected.
            get { return BarcodeFormat.QrCode; }
        }

        public bool AutoFocus
        {
            // Always true, so the camera source is built with continuous picture focus.
            get { return true; }
        }

        public bool UseFlash
        {
            get
            {
                return m_UseFlash;
            }
            set
            {
                // Only a change reaches the camera; before the camera source exists the value is
                // just stored, and CreateCameraSource applies it.
                if (m_UseFlash != value)
                {
                    m_UseFlash = value;
                    m_CameraSource?.SetFlashMode(m_UseFlash ? Android.Hardware.Camera.Parameters.FlashModeTorch : Android.Hardware.Camera.Parameters.FlashModeOff);
                }
            }
        }

        // Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Intent.HasExtra(BarcodeScannerImpl.ValuePatternKey) == true)
            {
                m_BarcodeValuePattern = Intent.Extras.GetString(BarcodeScannerImpl.ValuePatternKey);
            }

            if (Intent.HasExtra(BarcodeScannerImpl.ManualInputTextKey) == true)
            {
                m_ManualInputText = Intent.Extras.GetString(BarcodeScannerImpl.ManualInputTextKey);
            }

            SetContentView(Resource.Layout.barcode_picker_layout);
            Title = string.Empty;
            m_FlashButton = FindViewById<FloatingActionButton>(Resource.Id.fab);
            // Toggles torch mode and swaps the button icon to match the new state.
            m_FlashButton.Click += (_, __) =>
            {
                UseFlash = !UseFlash;
                var drawableId = UseFlash ? Resource.Drawable.ic_flashlight : Resource.Drawable.ic_flashlight_off;
                m_FlashButton.SetImageDrawable(Android.Support.Graphics.Drawable.VectorDrawableCompat.Create(Resources, drawableId, Theme));
            };

            m_Preview = FindViewById<CameraSourcePreview>(Resource.Id.barcode_picker_preview);
            m_Preview.OnPreviewStarted += (_, __) =>
            {
                // The camera gives zoom ratios in hundredths, e.g. 150 becomes 1.5f. They are
                // valid only while the preview runs; before it starts and after it stops the list
                // is empty.
                m_ZoomRatios = m_CameraSource.ZoomRatios.Select(v => v.IntValue() / 100.0f).ToList();
                m_FlashButton.Visibility = m_CameraSource.IsFlashSupported ? ViewStates.Visible : ViewStates.Gone;

                m_IsPreviewStarted = true;

                // Reapplies a zoom chosen before a pause; for example, a level of 1.5 set earlier
                // is restored once the preview runs again.
                if (m_ZoomLevel != MinZoomRatio)
                {
                    ZoomPreview(m_ZoomLevel);
                }
            };

            m_Preview.OnPreviewStoped += (_, __) =>
            {
                m_ZoomRatios = new List<float>();
                m_IsPreviewStarted = false;
            };

            m_TrackerManager = new BarcodeTrackerManager(m_Preview.BarcodeOverlay);
            // Raised once per admitted tracker; the id is mapped back to its barcode, and the scan
            // ends with vibration.
            m_TrackerManager.BarcodeDetected += (s, e) =>
            {
                var info = m_TrackerManager.GetBarcodeInfo(e);
                if (info != null)
                {
                    SetScanResult(info.RawValue, true);
                }
            };

            // The default listener is enough because only the SingleTapConfirmed event is handled,
            // for tap-to-focus.
            m_GestureDetector = new GestureDetector(this, new GestureDetector.SimpleOnGestureListener());
            m_GestureDetector.SingleTapConfirmed += async (s, e) =>
            {
                var touchedLocation = new PointF(e.Event.GetX(), e.Event.GetY());
                using (var cts = new CancellationTokenSource())
                {
                    // Under the lock, the previous tap's request is cancelled and this one becomes
                    // current, so only the latest tap goes on to restore the focus mode.
                    using (await m_ForceFocusCancellationLock.LockAsync())
                    {
                        // Force any current focus request to abort.
                        m_ForceFocusCancellation?.Cancel();
                        m_ForceFocusCancellation = cts;
                    }

                    // Cancellation and failures are logged here because exceptions from an async
                    // event handler would otherwise escape to the synchronization context.
                    try
                    {
                        await ForceFocusAsync(touchedLocation, ForceFocusDuration, cts.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        LogManager.Trace(this, "Force focus request has been canceled.");
                    }
                    catch (Exception ex)
                    {
                        LogManager.Error(this, ex, "Force focus request has failed.");
                    }

                    using (await m_ForceFocusCancellationLock.LockAsync())
                    {
                        // If focus request has not been canceled by a new request following this request...
                        if (m_ForceFocusCancellation == cts)
                        {
                            m_ForceFocusCancellation = null;
                        }
                    }
                }
            };

            // Pinch zoom: the new ratio is computed from the current level and the squared scale
            // factor, clamped, and then snapped by ZoomPreview.
            m_ScaleGestureDetector = new ScaleGestureDetector(this, new ZoomOnScaleGestureListener(d =>
            {
                var scale = d.ScaleFactor;
                // Tiny scale changes return false so the detector keeps accumulating until the
                // change is large enough.
                if (Math.Abs((MinZoomRatio - scale)) < MinZoomScale)
                {
                    return false;
                }

                // Example: a level of 1.0 and a scale of 1.1 give (1.33 × 1.21) − 0.33 ≈ 1.28.
                var zoom = ((0.33f + m_ZoomLevel) * scale * scale) - 0.33f;
                zoom = Math.Max(zoom, MinZoomRatio);
                // Clamped to the range from 1.0 to the largest supported ratio; with no ratios
                // known, zoom stays at 1.0.
                zoom = Math.Min(zoom, m_ZoomRatios.Count > 0 ? m_ZoomRatios.Last() : MinZoomRatio);
                return ZoomPreview(zoom);
            }));

            // Without the camera permission, the camera source is built later in
            // OnRequestPermissionsResult once access is granted.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) != Permission.Granted)
            {
                RequestCameraPermission();
            }
            else
            {
                CreateCameraSource();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The manual-input action appears only when the caller supplied its text.
            if (string.IsNullOrEmpty(m_ManualInputText) == false)
            {
                menu.Add(m_ManualInputText).SetShowAsActionFlags(ShowAsAction.Always | ShowAsAction.WithText);
            }

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The item is recognised by its title because it was added without an id. Choosing it
            // returns an empty value without vibration, which BarcodeScannerImpl reports as a
            // manual input request.
            if (item.TitleFormatted.ToString() == m_ManualInputText)
            {
                SetScanResult(string.Empty, false);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (m_Preview != null)
            {
                m_Preview.Release();
                m_Preview = null;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            StartCameraSource();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stopping the preview empties the zoom ratios; the started event fills them again
            // after the next OnResume.
            m_Preview?.Stop();
        }

        void RequestCameraPermission()
        {
            LogManager.Trace(this, LoggerNameProvider.Default, "Camera permission is not granted. Requesting permission");

            var permissions = new[] { Android.Manifest.Permission.Camera };

            // With no rationale to show, the system request is made at once; otherwise a snackbar
            // explains first and its OK action makes the request.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.Camera) == false)
            {
                ActivityCompat.RequestPermissions(this, permissions, RequestCameraId);
                return;
            }

            var snackbar = Snackbar.Make(FindViewById(Resource.Id.barcode_picker_coordinator), Resource.String.permission_camera_rationale_request, Snackbar.LengthIndefinite)
                    .SetAction(Android.Resource.String.Ok, v => ActivityCompat.RequestPermissions(this, permissions, RequestCameraId));
            snackbar.Show();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Results for other request codes are passed on to the base class.
            if (requestCode != RequestCameraId)
            {
                LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Debug, string.Format("Got unexpected permission result: {0}", requestCode));
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                return;
            }

            // An empty results array, which Android returns when the request is interrupted,
            // counts as a denial.
            if (grantResults.Length != 0 && grantResults[0] == Permission.Granted)
            {
                LogManager.Trace(this, LoggerNameProvider.Default, "Camera permission granted - initialize the camera source");
                CreateCameraSource();
                return;
            }

            var resultMessage = string.Format("Permission not granted: results len = {0} Result code = ", grantResults.Length);
            resultMessage += (grantResults.Length != 0) ? grantResults[0].ToString() : @"(empty)";

            LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Error, resultMessage);
            // Denial ends the scan: the dialog's OK finishes the activity without setting a
            // result, so the caller sees it as cancelled.
            new AlertDialog.Builder(this)
                           .SetTitle(GetString(ApplicationInfo.LabelRes))
                           .SetMessage(Resource.String.permission_camera_no_permission)
                           .SetPositiveButton(Android.Resource.String.Ok, (_, __) => Finish())
                           .Show();
        }

        void CreateCameraSource()
        {
            // Builds a QR-only detector whose MultiProcessor asks BarcodeTrackerFactory for one
            // tracker per newly seen barcode.
            var barcodeDetector = new BarcodeDetector.Builder(this)
                                                     .SetBarcodeFormats(BarcodeTypes)
                                                     .Build();

            var trackerFactory = new BarcodeTrackerFactory(m_TrackerManager, m_BarcodeValuePattern);
            barcodeDetector.SetProcessor(new MultiProcessor.Builder(trackerFactory).Build());
            // A non-operational detector is still used for the camera source; this branch only
            // logs and tells the user whether low storage or a pending download is the cause.
            if (barcodeDetector.IsOperational == false)
            {
                LogManager.Trace(this, LoggerNameProvider.Default, LogLevel.Warn, "Detector dependencies are not yet available.");
                var lowStorageFilter = new IntentFilter(Android.Content.Intent.ActionDeviceStorageLow);
                // Registering a null receiver returns the current sticky low-storage broadcast,
                // which is non-null only while storage is low.
                var lowStorage = RegisterReceiver(null, lowStorageFilter);
                if (lowStorage != null)
                {
                    LogManager.Toast(this, "google_mobile_vision_low_storage_error");
                }
                else
                {
                    LogManager.Toast(this, "google_mobile_vision_dowloading_dependency");
                }
            }

            // Back camera, requesting a 1600×1024 preview at 15 fps, with focus and flash modes
            // taken from AutoFocus and UseFlash.
            m_CameraSource = new CameraSource.Builder(this, barcodeDetector)
                                             .SetFacing(CameraFacing.Back)
                                             .SetRequestedPreviewSize(1600, 1024)
                                             .SetRequestedFps(DefaultFps)
                                             .SetFocusMode(AutoFocus ? Android.Hardware.Camera.Parameters.FocusModeContinuousPicture : null)
                                             .SetFlashMode(UseFlash ? Android.Hardware.Camera.Parameters.FlashModeTorch : null)
                                             .Build();
        }

        void StartCameraSource()
        {
            // A user-resolvable Play services problem shows the system dialog and still falls
            // through to start the preview; an unrecoverable one ends the activity.
            var code = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (code != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(code))
                {
                    GoogleApiAvailability.Instance.ShowErrorDialogFragment(this, code, GooglePlayServicesErrorId);
                }
                else
                {
                    LogManager.Toast(this, "google_play_services_unrecoverable_error");
                    Finish();
                    return;
                }
            }

            // No camera source exists until permission is granted; if starting fails, the source
            // is released and nulled, so later resumes skip it.
            if (m_CameraSource != null)
            {
                try
                {
                    m_Preview.Start(m_CameraSource);
                }
                catch (Exception ex)
                {
                    LogManager.Error(this, LoggerNameProvider.Default, ex, "Unable to start camera source.");
                    m_CameraSource.Release();
                    m_CameraSource = null;
                }
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The non-short-circuit | passes every event to both detectors and to the base
            // handler.
            return m_GestureDetector.OnTouchEvent(e) | m_ScaleGestureDetector.OnTouchEvent(e) | base.OnTouchEvent(e);
        }

        /// <summary>
        /// Completes at once when the preview is not running. Otherwise it switches to single
        /// auto-focus at the mapped touch point. When focusing ends, a main-looper callback waits
        /// duration ms on success, or 0 ms on failure, then restores continuous focus and
        /// completes. If the token was cancelled by then, it completes as cancelled without
        /// restoring, leaving focus to the newer request.
        /// </summary>
        System.Threading.Tasks.Task ForceFocusAsync(PointF point, int duration, CancellationToken token)
        {
            if (m_IsPreviewStarted == true)
            {
                var tcs = new System.Threading.Tasks.TaskCompletionSource<object>();
                try
                {
                    m_CameraSource.SetFocusMode(Android.Hardware.Camera.Parameters.FocusModeAuto);
                    // Any running focus cycle is stopped before the new focus location is set.
                    m_CameraSource.CancelAutoFocus();
                    var pointInCameraPreview = m_Preview.GetLocationInCameraPreview(point);
                    m_CameraSource.SetFocusLocation(pointInCameraPreview);
                    m_CameraSource.AutoFocus(new AutoFocusCallback(success =>
                    {
                        using (var handler = new Handler(Looper.MainLooper))
                        {
                            handler.PostDelayed(() =>
                            {
                                if (token.IsCancellationRequested == true)
                                {
                                    tcs.TrySetCanceled();
                                    return;
                                }

                                m_CameraSource.SetFocusLocation(null);
                                m_CameraSource.SetFocusMode(Android.Hardware.Camera.Parameters.FocusModeContinuousPicture);
                                tcs.TrySetResult(null);
                            }, success ? duration : 0);
                        }
                    }));
                }
                catch (OperationCanceledException)
                {
                    tcs.TrySetCanceled();
                }
                catch (Exception ex)
                {
                    // Synchronous failures from the camera calls complete the task instead of
                    // throwing; an AggregateException is unwrapped to its inner exceptions.
                    if (ex is AggregateException aggregateException)
                    {
                        tcs.TrySetException(aggregateException.InnerExceptions);
                    }
                    else
                    {
                        tcs.TrySetException(ex);
                    }
                }

                return tcs.Task;
            }

            return System.Threading.Tasks.Task.FromResult<object>(null);
        }

        /// <summary>
        /// Snaps zoom to the nearest supported ratio and applies that ratio's index. Returns false
        /// when the preview is stopped, no ratios are known, the last change was under 50 ms ago,
        /// or the camera rejects the change. Example: with ratios 1.0, 1.25 and 1.5, a zoom of 1.28
        /// picks index 1 and stores 1.25 as the level.
        /// </summary>
        bool ZoomPreview(float zoom)
        {
            if (m_IsPreviewStarted == false)
            {
                return false;
            }

            if (m_ZoomRatios.Count == 0)
            {
                return false;
            }
            // Attempt to position the value as close as possible to a supported value.
            if ((DateTime.UtcNow - m_LastZoomTime).TotalMilliseconds < MinZoomWaitMillis)
            {
                return false;
            }

            // On an exact tie the later index wins, because the comparison is strict.
            var indexOfNearestValue = m_ZoomRatios.Select((value, index) => new { Value = value, Index = index })
                                      .Aggregate((x, y) => (Math.Abs(x.Value - zoom) < Math.Abs(y.Value - zoom)) ? x : y).Index;
            if (m_CameraSource.SetZoom(indexOfNearestValue) == true)
            {
                m_LastZoomTime = DateTime.UtcNow;
                m_ZoomLevel = m_ZoomRatios[indexOfNearestValue];
                return true;
            }

            return false;
        }

        void Vibrate(long duration)
        {
            var vibrator = GetSystemService(VibratorService) as Vibrator;
            if (vibrator.HasVibrator == true)
            {
                // Any ongoing vibration is cancelled so the new one starts fresh.
                vibrator.Cancel();
                vibrator.Vibrate(duration);
            }
        }

        void SetScanResult(string value, bool alertForResult)
        {
            // Posted to the UI thread so tracker events can call this from any thread; it sets
            // Result.Ok with the value under ScanResultKey and finishes.
            RunOnUiThread(() =>
            {
                if (alertForResult == true)
                {
                    Vibrate(VibrationDuration);
                }
                var intent = new Android.Content.Intent();
                intent.PutExtra(BarcodeScannerImpl.ScanResultKey, value);
                SetResult(Result.Ok, intent);
                Finish();
            });
        }
    }

    /// <summary>
    /// Holds the logger name constant; the private constructor prevents instances.
    /// </summary>
    class LoggerNameProvider
    {
        public const string Default = "myDCBarcodeScanner";
        LoggerNameProvider() { }
    }
}
