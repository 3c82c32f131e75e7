/*
 * Decides for each new barcode whether it is tracked. The MultiProcessor calls Create, which
 * returns a BarcodeTracker tied to the shared manager only for barcodes that pass the optional
 * pattern.
 */
using System;
using System.Text.RegularExpressions;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.Runtime;

namespace Braretix.XpressCompanion.Plugins.BarcodeScanner.Droid
{
    class BarcodeTrackerFactory : Java.Lang.Object, MultiProcessor.IFactory
    {
        // Private members
        BarcodeTrackerManager m_TrackerManager;

        /// <summary>
        /// Null when no pattern was given, which turns filtering off.
        /// </summary>
        Regex m_ValuePattern;

        // Methods
        public BarcodeTrackerFactory(BarcodeTrackerManager manager)
            : this(manager, string.Empty)
        {
        }

        public BarcodeTrackerFactory(BarcodeTrackerManager manager, string valuePattern)
        {
            m_TrackerManager = manager;

            if (string.IsNullOrEmpty(valuePattern) == false)
            {
                m_ValuePattern = new Regex(valuePattern);
            }
        }

        public Tracker Create(Java.Lang.Object item)
        {
            var barcode = (Barcode)item;

            if (barcode == null)
            {
                // A plain Tracker ignores the barcode, so it never reaches the manager.
                return new Tracker();
            }

            // If a value pattern has been set, check the barcode value against it and create a new tracker only if they match.
            if (m_ValuePattern != null)
            {
                // IsMatch searches anywhere in the value unless the pattern is anchored; for
                // example, the pattern "AB" accepts "xxABxx".
                if (m_ValuePattern.IsMatch(barcode.RawValue) == false)
                {
                    return new Tracker();
                }
            }

            return new BarcodeTracker(m_TrackerManager);
        }
    }
}
