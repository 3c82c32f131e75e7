using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Braretix.Droid.Gms.Vision;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid.Controls
{
    /// <summary>
    /// Shows a camera source's preview with the barcode overlay above it, and tells when the
    /// preview starts and stops.
    /// </summary>
    public class CameraSourcePreview : ViewGroup
    {
        private readonly SurfaceView m_SurfaceView;
        private CameraSource m_CameraSource;

        public CameraSourcePreview(Context context, IAttributeSet attrs) : base(context)
        {
            m_SurfaceView = new SurfaceView(context);
            AddView(m_SurfaceView);
            BarcodeOverlay = new BarcodeOverlay(context);
            AddView(BarcodeOverlay);
        }

        public BarcodeOverlay BarcodeOverlay { get; private set; }

        public event EventHandler OnPreviewStarted;
        public event EventHandler OnPreviewStoped;

        /// <summary>Starts the camera source on this view's surface; null stops the preview.</summary>
        public void Start(CameraSource cameraSource)
        {
            if (cameraSource == null)
            {
                Stop();
            }
            m_CameraSource = cameraSource;
            if (m_CameraSource != null)
            {
                m_CameraSource.Start(m_SurfaceView.Holder);
                OnPreviewStarted?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Stop()
        {
            if (m_CameraSource != null)
            {
                m_CameraSource.Stop();
                OnPreviewStoped?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Release()
        {
            m_CameraSource?.Release();
            m_CameraSource = null;
        }

        /// <summary>
        /// The preview fills this view, so a point of the view is the same point of the preview.
        /// </summary>
        public PointF GetLocationInCameraPreview(PointF point)
        {
            return new PointF(point.X, point.Y);
        }
    }
}
