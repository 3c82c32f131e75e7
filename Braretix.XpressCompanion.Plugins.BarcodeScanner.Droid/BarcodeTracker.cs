/*
 * Follows one admitted barcode across detector frames for the MultiProcessor. OnNewItem records
 * the detection id and barcode and registers with BarcodeTrackerManager. OnUpdate and OnMissing
 * refresh the barcode or the lost flag and raise TrackerChanged, and OnDone unregisters.
 */
using System;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    class BarcodeTracker : Tracker
    {
        // Private members
        BarcodeTrackerManager m_TrackerManager;
        /// <summary>
        /// Detection id set by OnNewItem; the manager looks barcodes up by it.
        /// </summary>
        int m_DetectionId;
        Barcode m_BarcodeInfo;

        // Properties
        public int Id
        {
            get { return m_DetectionId; }
        }

        public Barcode Barcode
        {
            get { return m_BarcodeInfo; }
        }

        /// <summary>
        /// True while the barcode is missing from recent frames; the next update clears it.
        /// </summary>
        public bool IsLost
        {
            get;
            private set;
        }

        // Events
        public event EventHandler TrackerChanged;

        // Methods
        public BarcodeTracker(BarcodeTrackerManager manager)
        {
            m_TrackerManager = manager;
        }

        public override void OnNewItem(int id, Java.Lang.Object item)
        {
            base.OnNewItem(id, item);
            m_DetectionId = id;
            m_BarcodeInfo = (Barcode)item;
            m_TrackerManager.RegisterTracker(this);
        }

        public override void OnDone()
        {
            base.OnDone();
            m_TrackerManager.UnregisterTracker(this);
        }

        public override void OnUpdate(Detector.Detections detections, Java.Lang.Object item)
        {
            base.OnUpdate(detections, item);
            m_BarcodeInfo = (Barcode)item;
            IsLost = false;
            RaiseTrackerChanged();
        }

        public override void OnMissing(Detector.Detections detections)
        {
            base.OnMissing(detections);
            IsLost = true;
            RaiseTrackerChanged();
        }

        void RaiseTrackerChanged()
        {
            TrackerChanged?.Invoke(this, new EventArgs());
        }
    }
}
