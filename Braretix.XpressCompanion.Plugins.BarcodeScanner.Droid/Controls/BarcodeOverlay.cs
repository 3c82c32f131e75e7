using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid.Controls
{
    /// <summary>
    /// Draws a graphic for each tracked barcode above the camera preview, redrawn whenever a
    /// tracker is added, changed or removed.
    /// </summary>
    public class BarcodeOverlay : View
    {
        private readonly List<BarcodeTracker> m_Trackers = new List<BarcodeTracker>();

        public BarcodeOverlay(Context context) : base(context)
        {
        }

        internal void AddTrackerGraphic(BarcodeTracker tracker)
        {
            lock (m_Trackers)
            {
                m_Trackers.Add(tracker);
            }
            PostInvalidate();
        }

        internal void RemoveTrackerGraphic(BarcodeTracker tracker)
        {
            lock (m_Trackers)
            {
                m_Trackers.Remove(tracker);
            }
            PostInvalidate();
        }

        internal void RefreshTrackerGraphic(BarcodeTracker tracker)
        {
            PostInvalidate();
        }
    }
}
