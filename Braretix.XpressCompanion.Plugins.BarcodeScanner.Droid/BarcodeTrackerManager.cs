/*
 * Keeps the active barcode trackers, capped at one, and relays their lifecycle to the overlay and
 * to listeners. Trackers register and unregister themselves. Registration adds an overlay graphic
 * and raises BarcodeDetected with the tracker id, which a listener resolves through GetBarcodeInfo
 * while that tracker is still registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Vision.Barcodes;
using Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid.Controls;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    class BarcodeTrackerManager
    {
        // Constants
        public int MaxTrackedBarcode
        {
            // With a cap of one, a second barcode seen while the first is tracked is ignored
            // entirely: it gets no graphic and raises no event.
            get { return 1; }
        }

        // Private members
        List<BarcodeTracker> m_Trackers = new List<BarcodeTracker>();

        public BarcodeOverlay Overlay
        {
            get;
            private set;
        }

        /// <summary>
        /// Overlay stays null here; every overlay call is null-conditional.
        /// </summary>
        public BarcodeTrackerManager()
        {
        }

        public BarcodeTrackerManager(BarcodeOverlay overlay)
        {
            Overlay = overlay;
        }

        // Events
        public event EventHandler<int> BarcodeDetected;

        public event EventHandler<int> BarcodeLost;

        public void RegisterTracker(BarcodeTracker tracker)
        {
            if (m_Trackers.Count < MaxTrackedBarcode)
            {
                if (m_Trackers.Contains(tracker) == false)
                {
                    m_Trackers.Add(tracker);
                    tracker.TrackerChanged += OnTrackerChanged;
                    Overlay?.AddTrackerGraphic(tracker);
                    RaiseBarcodeDetected(tracker.Id);
                }
            }
        }

        public void UnregisterTracker(BarcodeTracker tracker)
        {
            // Trackers that were never admitted are skipped, so their OnDone raises no
            // BarcodeLost.
            if (m_Trackers.Contains(tracker) == true)
            {
                m_Trackers.Remove(tracker);
                tracker.TrackerChanged -= OnTrackerChanged;
                Overlay?.RemoveTrackerGraphic(tracker);
                RaiseBarcodeLost(tracker.Id);
            }
        }

        void OnTrackerChanged(object sender, EventArgs e)
        {
            var tracker = sender as BarcodeTracker;
            // Changes from trackers that are no longer registered are ignored.
            if (m_Trackers.Contains(tracker) == true)
            {
                Overlay?.RefreshTrackerGraphic(tracker);
            }
        }

        public Barcode GetBarcodeInfo(int trackerId)
        {
            var tracker = m_Trackers.FirstOrDefault(t => t.Id == trackerId);
            // Null when no registered tracker has that id.
            return tracker?.Barcode;
        }

        void RaiseBarcodeDetected(int trackerId)
        {
            BarcodeDetected?.Invoke(this, trackerId);
        }

        void RaiseBarcodeLost(int trackerId)
        {
            BarcodeLost?.Invoke(this, trackerId);
        }
    }
}
