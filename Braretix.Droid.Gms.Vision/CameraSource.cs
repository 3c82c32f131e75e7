/*
 * Feeds a detector every camera preview frame, and keeps flash and focus choices that may be made
 * before any camera is open. A Builder fills the private fields. Start opens the camera by facing
 * index, applies each stored focus and flash mode the device lists as supported, and installs a
 * CameraPreviewCallback. That callback wraps each NV21 frame with the requested width and height
 * and passes it to the detector. Stop undoes Start in reverse order, and Release also releases the
 * detector, so call it last.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Vision;
using Android.Graphics;
using Android.Views;
using Camera = Android.Hardware.Camera;

namespace Braretix.Droid.Gms.Vision
{
    public enum CameraFacing
    {
        /// <summary>
        /// The values are cast straight to the camera id given to Camera.Open, so Back opens camera
        /// 0 and Front opens camera 1.
        /// </summary>
        Back = 0,
        Front = 1
    }

    /// <summary>
    /// Runs a camera preview and hands each preview frame to a detector. Flash, focus and zoom
    /// settings are kept while no camera is open and applied when one is.
    /// </summary>
    public class CameraSource : Java.Lang.Object
    {
        public interface IAutoFocusCallback
        {
            void OnAutoFocus(bool success);
        }

        private readonly Detector m_Detector;
        private CameraFacing m_Facing = CameraFacing.Back;
        /// <summary>
        /// Set only by the Builder; the preview callback labels every frame with this width and
        /// height.
        /// </summary>
        private int m_RequestedPreviewWidth;
        private int m_RequestedPreviewHeight;
        private float m_RequestedFps;
        /// <summary>
        /// Null means the camera's own mode is left alone; Stop does not clear it, so every later
        /// Start applies it again.
        /// </summary>
        private string m_FocusMode;
        private string m_FlashMode;
        /// <summary>
        /// Null whenever no camera is open; every member checks it first, so before Start or after
        /// Stop they do nothing, give empty or false, or return false.
        /// </summary>
        private Camera m_Camera;

        private CameraSource(Context context, Detector detector)
        {
            m_Detector = detector;
        }

        /// <summary>The camera's zoom ratios in hundredths; empty while no camera is open.</summary>
        public IList<Java.Lang.Integer> ZoomRatios => m_Camera?.GetParameters().ZoomRatios ?? new List<Java.Lang.Integer>();

        /// <summary>
        /// False when no camera is open; true only if torch is among the device's supported flash
        /// modes.
        /// </summary>
        public bool IsFlashSupported => m_Camera?.GetParameters().SupportedFlashModes.Contains(Camera.Parameters.FlashModeTorch) == true;

        /// <summary>Opens the camera and starts its preview; each frame goes to the detector.</summary>
        public CameraSource Start(ISurfaceHolder surfaceHolder)
        {
            // A second Start returns at once and keeps the camera that is already running.
            if (m_Camera != null)
                return this;
            m_Camera = Camera.Open((int)m_Facing);
            var parameters = m_Camera.GetParameters();
            // A stored mode the device does not list is skipped rather than passed to
            // SetParameters, which can throw on values the camera rejects; the stored value itself
            // is kept.
            if (m_FocusMode != null && parameters.SupportedFocusModes.Contains(m_FocusMode))
                parameters.FocusMode = m_FocusMode;
            if (m_FlashMode != null && parameters.SupportedFlashModes.Contains(m_FlashMode))
                parameters.FlashMode = m_FlashMode;
            // All settings go in one SetParameters call, before the preview starts.
            m_Camera.SetParameters(parameters);
            // The callback holds this source so it can read the requested size and the detector on
            // every frame.
            m_Camera.SetPreviewCallback(new CameraPreviewCallback(this));
            m_Camera.StartPreview();
            return this;
        }

        public void Stop()
        {
            if (m_Camera == null)
                return;
            // The preview stops and the callback is cleared before Release, so no frame arrives
            // from a released camera; nulling the field lets a later Start open a new one.
            m_Camera.StopPreview();
            m_Camera.SetPreviewCallback(null);
            m_Camera.Release();
            m_Camera = null;
        }

        /// <summary>Stops the camera and releases the detector.</summary>
        public void Release()
        {
            Stop();
            // Stop runs first, so no frame reaches the detector once it is released.
            m_Detector.Release();
        }

        /// <summary>
        /// The mode is stored even with no camera open, so it takes effect at the next Start; true
        /// only when it was applied to an open camera.
        /// </summary>
        public bool SetFlashMode(string mode) => SetParameter(mode, ref m_FlashMode, (p, m) => p.FlashMode = m);

        public bool SetFocusMode(string mode) => SetParameter(mode, ref m_FocusMode, (p, m) => p.FocusMode = m);

        /// <summary>Focuses on a point of the preview, or anywhere again when null.</summary>
        public void SetFocusLocation(PointF point)
        {
            if (m_Camera == null)
                return;
            var parameters = m_Camera.GetParameters();
            // A null point clears the focus areas. Otherwise the area is a 100 by 100 square
            // centred on the point, with the highest weight, 1000: a point at (200, 300) spans 150
            // to 250 across and 250 to 350 down. The point goes in unchanged, so it must already
            // be in the camera's area coordinates, which run from -1000 to 1000.
            parameters.FocusAreas = point == null ? null : new List<Camera.Area>
            {
                new Camera.Area(new Rect { Left = (int)point.X - 50, Top = (int)point.Y - 50, Right = (int)point.X + 50, Bottom = (int)point.Y + 50 }, 1000)
            };
            m_Camera.SetParameters(parameters);
        }

        /// <summary>
        /// With no camera open nothing happens and the callback is never called.
        /// </summary>
        public void AutoFocus(IAutoFocusCallback callback) => m_Camera?.AutoFocus(new CameraAutoFocusCallback(callback));

        public void CancelAutoFocus() => m_Camera?.CancelAutoFocus();

        /// <summary>Sets the zoom to an index of ZoomRatios; false when no camera is open or out of range.</summary>
        public bool SetZoom(int zoomIndex)
        {
            var parameters = m_Camera?.GetParameters();
            // Index 0 is no zoom; with ratios 100, 150 and 200, index 2 gives 2x. Devices without
            // zoom, and indexes outside 0 to Count-1, are refused before SetParameters.
            if (parameters == null || !parameters.IsZoomSupported || zoomIndex < 0 || zoomIndex >= parameters.ZoomRatios.Count)
                return false;
            parameters.Zoom = zoomIndex;
            m_Camera.SetParameters(parameters);
            return true;
        }

        /// <summary>
        /// Shared by SetFlashMode and SetFocusMode. The ref writes the mode into the chosen field
        /// first, so even a null mode or a closed camera updates what Start applies later; apply
        /// then sets the mode on fresh parameters.
        /// </summary>
        private bool SetParameter(string mode, ref string setting, System.Action<Camera.Parameters, string> apply)
        {
            setting = mode;
            if (m_Camera == null || mode == null)
                return false;
            var parameters = m_Camera.GetParameters();
            apply(parameters, mode);
            m_Camera.SetParameters(parameters);
            return true;
        }

        /// <summary>
        /// Writes the private fields of one CameraSource directly, and Build returns that same
        /// instance, so setters called after Build still change it.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly CameraSource m_CameraSource;

            public Builder(Context context, Detector detector)
            {
                m_CameraSource = new CameraSource(context, detector);
            }

            public Builder SetFacing(CameraFacing facing)
            {
                m_CameraSource.m_Facing = facing;
                return this;
            }

            public Builder SetRequestedPreviewSize(int width, int height)
            {
                m_CameraSource.m_RequestedPreviewWidth = width;
                m_CameraSource.m_RequestedPreviewHeight = height;
                return this;
            }

            public Builder SetRequestedFps(float fps)
            {
                m_CameraSource.m_RequestedFps = fps;
                return this;
            }

            /// <summary>
            /// Only stored; Start applies it if the device supports it.
            /// </summary>
            public Builder SetFocusMode(string mode)
            {
                m_CameraSource.m_FocusMode = mode;
                return this;
            }

            public Builder SetFlashMode(string mode)
            {
                m_CameraSource.m_FlashMode = mode;
                return this;
            }

            public CameraSource Build() => m_CameraSource;
        }

        /// <summary>Passes the camera's focus result on without the camera.</summary>
        public class CameraAutoFocusCallback : Java.Lang.Object, Camera.IAutoFocusCallback
        {
            private readonly IAutoFocusCallback m_Callback;

            public CameraAutoFocusCallback(IAutoFocusCallback callback)
            {
                m_Callback = callback;
            }

            /// <summary>
            /// The camera argument is dropped, and a null callback is ignored.
            /// </summary>
            public void OnAutoFocus(bool success, Camera camera) => m_Callback?.OnAutoFocus(success);
        }

        /// <summary>Hands each preview frame to the detector.</summary>
        public class CameraPreviewCallback : Java.Lang.Object, Camera.IPreviewCallback
        {
            private readonly CameraSource m_Source;

            public CameraPreviewCallback(CameraSource source)
            {
                m_Source = source;
            }

            public void OnPreviewFrame(byte[] data, Camera camera)
            {
                // The frame wraps the preview buffer without copying it. It uses the size
                // requested on the Builder and NV21, the camera's default preview format.
                var frame = new Frame.Builder()
                    .SetImageData(Java.Nio.ByteBuffer.Wrap(data), m_Source.m_RequestedPreviewWidth, m_Source.m_RequestedPreviewHeight, (int)ImageFormatType.Nv21)
                    .Build();
                // Runs once per preview frame, on the thread that delivers the camera's callbacks.
                m_Source.m_Detector.ReceiveFrame(frame);
            }
        }
    }
}
