// Stand-in for the device's camera (Android.Hardware.Camera), Play Services (Android.Gms.Common,
// Android.Gms.Vision: the barcode detector reads the label held up before the camera as one QR
// code) and the HockeyApp crash manager (its server is not rebuilt: it does nothing); only the
// members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;

namespace Java.Nio
{
    /// <summary>
    /// Imitates the camera, Play Services checks, the barcode vision pipeline and a crash manager.
    /// Text given to Camera.HoldUp reaches each previewing camera's preview callback as UTF-8
    /// bytes. A Frame carries those bytes to BarcodeDetector.Detect, which reports the whole text
    /// as one barcode and gives the same text the same id. MultiProcessor then drives one tracker
    /// per id.
    /// </summary>
    public class ByteBuffer : Java.Lang.Object
    {
        private readonly byte[] m_Data;

        private ByteBuffer(byte[] data)
        {
            m_Data = data;
        }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);

        public byte[] ToArray() => m_Data;
    }
}

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
        private readonly SortedDictionary<int, Java.Lang.Object> m_Items = new SortedDictionary<int, Java.Lang.Object>();

        public int Size() => m_Items.Count;
        public int KeyAt(int index) => m_Items.Keys.ElementAt(index);
        public Java.Lang.Object ValueAt(int index) => m_Items.Values.ElementAt(index);
        public void Put(int key, Java.Lang.Object value) => m_Items[key] = value;
    }
}

namespace Android.Hardware
{
    /// <summary>
    /// The camera: its preview shows the label the user holds up, and each frame it delivers is
    /// that label's text.
    /// </summary>
    public class Camera : Java.Lang.Object
    {
        public interface IPreviewCallback
        {
            void OnPreviewFrame(byte[] data, Camera camera);
        }

        public interface IAutoFocusCallback
        {
            void OnAutoFocus(bool success, Camera camera);
        }

        public class Area : Java.Lang.Object
        {
            /// <summary>
            /// The weight is ignored here, while a real Camera.Area keeps it.
            /// </summary>
            public Area(Android.Graphics.Rect rect, int weight)
            {
                Rect = rect;
            }

            public Android.Graphics.Rect Rect { get; private set; }
        }

        public class Parameters : Java.Lang.Object
        {
            public const string FlashModeOff = "off";
            public const string FlashModeTorch = "torch";
            public const string FocusModeAuto = "auto";
            public const string FocusModeContinuousPicture = "continuous-picture";

            public string FlashMode { get; set; } = FlashModeOff;
            public string FocusMode { get; set; } = FocusModeAuto;
            public int Zoom { get; set; }
            public IList<Area> FocusAreas { get; set; }
            /// <summary>
            /// Zoom support and the ratios are fixed here, while a real camera reports what its
            /// hardware offers.
            /// </summary>
            public bool IsZoomSupported => true;
            public IList<Java.Lang.Integer> ZoomRatios { get; } = new[] { 100, 150, 200, 300, 400 }.Select(r => new Java.Lang.Integer(r)).ToList();
            public IList<string> SupportedFlashModes { get; } = new List<string> { FlashModeOff, FlashModeTorch };
            public IList<string> SupportedFocusModes { get; } = new List<string> { FocusModeAuto, FocusModeContinuousPicture };
        }

        private static readonly List<Camera> m_Previewing = new List<Camera>();
        private static string m_Label;

        private Parameters m_Parameters = new Parameters();
        private IPreviewCallback m_PreviewCallback;

        private Camera() { }

        /// <summary>
        /// The camera id is ignored: every call gives a new camera.
        /// </summary>
        public static Camera Open(int cameraId) => new Camera();

        /// <summary>The user holds a label up before the camera; a running preview sees it.</summary>
        public static void HoldUp(string label)
        {
            m_Label = label;
            foreach (var camera in m_Previewing.ToList())
                camera.DeliverFrame();
        }

        public Parameters GetParameters() => m_Parameters;

        public void SetParameters(Parameters parameters) => m_Parameters = parameters;

        public void SetPreviewCallback(IPreviewCallback callback) => m_PreviewCallback = callback;

        public void StartPreview()
        {
            m_Previewing.Add(this);
            DeliverFrame();
        }

        public void StopPreview() => m_Previewing.Remove(this);

        /// <summary>Releasing the camera ends the scan: the user lowers the label.</summary>
        public void Release()
        {
            StopPreview();
            m_Label = null;
        }

        /// <summary>
        /// The callback runs at once with success, while on a device it comes later, when focusing
        /// ends.
        /// </summary>
        public void AutoFocus(IAutoFocusCallback callback) => callback.OnAutoFocus(true, this);

        public void CancelAutoFocus() { }

        /// <summary>
        /// A real preview frame holds image bytes; here it holds the held-up label's UTF-8 text,
        /// and no frame comes while no label is held up.
        /// </summary>
        private void DeliverFrame()
        {
            if (m_Label != null)
                m_PreviewCallback?.OnPreviewFrame(Encoding.UTF8.GetBytes(m_Label), this);
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    /// <summary>Play Services are available on this device.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always reports success, while the real check looks at the device's Play Services.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => false;
        public bool ShowErrorDialogFragment(Activity activity, int errorCode, int requestCode) => false;
    }
}

namespace Android.Gms.Vision
{
    public class Frame : Java.Lang.Object
    {
        internal byte[] Data { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Frame m_Frame = new Frame();

            /// <summary>
            /// Width, height and format are ignored; only the bytes are kept.
            /// </summary>
            public Builder SetImageData(Java.Nio.ByteBuffer data, int width, int height, int format)
            {
                m_Frame.Data = data.ToArray();
                return this;
            }

            public Frame Build() => m_Frame;
        }
    }

    public class Tracker : Java.Lang.Object
    {
        public virtual void OnNewItem(int idValue, Java.Lang.Object item) { }
        public virtual void OnUpdate(Detector.Detections detections, Java.Lang.Object item) { }
        public virtual void OnMissing(Detector.Detections detections) { }
        public virtual void OnDone() { }
    }

    public abstract class Detector : Java.Lang.Object
    {
        public interface IProcessor
        {
            void ReceiveDetections(Detections detections);
            void Release();
        }

        public class Detections : Java.Lang.Object
        {
            public Detections(Android.Util.SparseArray detectedItems)
            {
                DetectedItems = detectedItems;
            }

            public Android.Util.SparseArray DetectedItems { get; private set; }
        }

        private IProcessor m_Processor;

        /// <summary>
        /// Always true here, while a real detector may report false until its native parts are
        /// ready.
        /// </summary>
        public virtual bool IsOperational => true;

        public abstract Android.Util.SparseArray Detect(Frame frame);

        public void SetProcessor(IProcessor processor) => m_Processor = processor;

        /// <summary>Detects the frame's items and hands them to the processor.</summary>
        public void ReceiveFrame(Frame frame) => m_Processor?.ReceiveDetections(new Detections(Detect(frame)));

        public void Release() => m_Processor?.Release();
    }

    /// <summary>
    /// Follows each detected item with a tracker the factory makes: new, updated, missing, then
    /// done when it is missing from the next frame too.
    /// </summary>
    public class MultiProcessor : Java.Lang.Object, Detector.IProcessor
    {
        public interface IFactory
        {
            Tracker Create(Java.Lang.Object item);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly IFactory m_Factory;

            public Builder(IFactory factory)
            {
                m_Factory = factory;
            }

            public MultiProcessor Build() => new MultiProcessor(m_Factory);
        }

        private readonly IFactory m_Factory;
        private readonly Dictionary<int, Tracker> m_Trackers = new Dictionary<int, Tracker>();
        private readonly HashSet<int> m_Missing = new HashSet<int>();

        private MultiProcessor(IFactory factory)
        {
            m_Factory = factory;
        }

        public void ReceiveDetections(Detector.Detections detections)
        {
            var items = detections.DetectedItems;
            var seen = new HashSet<int>();
            for (int i = 0; i < items.Size(); i++)
            {
                var id = items.KeyAt(i);
                seen.Add(id);
                m_Missing.Remove(id);
                if (!m_Trackers.TryGetValue(id, out var tracker))
                {
                    m_Trackers[id] = tracker = m_Factory.Create(items.ValueAt(i));
                    tracker.OnNewItem(id, items.ValueAt(i));
                }
                tracker.OnUpdate(detections, items.ValueAt(i));
            }
            foreach (var id in m_Trackers.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                if (m_Missing.Add(id))
                {
                    m_Trackers[id].OnMissing(detections);
                }
                else
                {
                    m_Missing.Remove(id);
                    m_Trackers[id].OnDone();
                    m_Trackers.Remove(id);
                }
            }
        }

        public void Release()
        {
            foreach (var tracker in m_Trackers.Values)
                tracker.OnDone();
            m_Trackers.Clear();
        }
    }
}

namespace Android.Gms.Vision.Barcodes
{
    [Flags]
    public enum BarcodeFormat
    {
        AllFormats = 0,
        QrCode = 256
    }

    public class Barcode : Java.Lang.Object
    {
        public string RawValue { get; set; }
    }

    /// <summary>Reads the text of the label in a frame as one QR code; the same text keeps its id.</summary>
    public class BarcodeDetector : Detector
    {
        private readonly BarcodeFormat m_Formats;
        private readonly List<string> m_Values = new List<string>();

        private BarcodeDetector(BarcodeFormat formats)
        {
            m_Formats = formats;
        }

        /// <summary>
        /// No image is decoded: the frame's bytes are read as text and become one QR code.
        /// </summary>
        public override Android.Util.SparseArray Detect(Frame frame)
        {
            var items = new Android.Util.SparseArray();
            var text = Encoding.UTF8.GetString(frame.Data ?? new byte[0]);
            if (text.Length > 0 && (m_Formats == BarcodeFormat.AllFormats || m_Formats.HasFlag(BarcodeFormat.QrCode)))
            {
                if (!m_Values.Contains(text))
                    m_Values.Add(text);
                items.Put(m_Values.IndexOf(text), new Barcode { RawValue = text });
            }
            return items;
        }

        public class Builder : Java.Lang.Object
        {
            private BarcodeFormat m_Formats;

            public Builder(Context context) { }

            public Builder SetBarcodeFormats(BarcodeFormat format)
            {
                m_Formats = format;
                return this;
            }

            public BarcodeDetector Build() => new BarcodeDetector(m_Formats);
        }
    }
}

namespace HockeyApp.Android
{
    public abstract class CrashManagerListener : Java.Lang.Object
    {
        public virtual int MaxRetryAttempts => 1;
        public virtual bool ShouldAutoUploadCrashes() => false;
    }

    /// <summary>HockeyApp's server is not rebuilt: registering does nothing.</summary>
    public static class CrashManager
    {
        /// <summary>
        /// Does nothing, while the real crash manager registers and looks for crash reports to
        /// send.
        /// </summary>
        public static void Register(Context context, string appIdentifier, CrashManagerListener listener) { }
    }
}
