/*
 * Validates and normalizes MAC address strings in three accepted spellings: six hex pairs joined
 * by dashes, six joined by colons, or twelve hex digits with no separator. Formatting turns the
 * dash and plain spellings into the colon form, and comparison formats both sides and ignores
 * letter case, so different spellings of one address compare equal.
 */
using System;
using System.Text.RegularExpressions;

namespace Braretix.XpressCompanion.Core.Helpers
{
    public static class MacAddressHelper
    {
        /// <summary>
        /// Each pattern is anchored at both ends, so surrounding text or mixed separators make it
        /// fail.
        /// </summary>
        private const string MacAddress_Validation_Dash_Regex = @"^(?<MacAddress>[0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2}[-][0-9A-Fa-f]{2})$";
        private const string MacAddress_Validation_Colon_Regex = @"^(?<MacAddress>[0-9A-Fa-f]{2}[:][0-9A-Fa-f]{2}[:][0-9A-Fa-f]{2}[:][0-9A-Fa-f]{2}[:][0-9A-Fa-f]{2}[:][0-9A-Fa-f]{2})$";
        private const string MacAddress_Validation_Plain_Regex = @"^(?<MacAddress>[0-9A-Fa-f]{12})$";

        /// <summary>
        /// True when any of the three spellings matches; a null argument makes Regex.Match throw.
        /// </summary>
        public static bool MacAddressValid(string macAddress)
        {
            bool dashMatch = Regex.Match(macAddress, MacAddress_Validation_Dash_Regex).Success;
            bool colonMatch = Regex.Match(macAddress, MacAddress_Validation_Colon_Regex).Success;
            bool plainMatch = Regex.Match(macAddress, MacAddress_Validation_Plain_Regex).Success;
            return dashMatch || colonMatch || plainMatch;
        }

        /// <summary>
        /// Input matching no known spelling, including the colon form, null and empty, comes back
        /// unchanged.
        /// </summary>
        public static string FormatMacAddress(string macAddress)
        {
            string formatedMacAddress = macAddress;
            if (!string.IsNullOrEmpty(formatedMacAddress))
            {
                // Replace dash by colon if match
                if (Regex.Match(macAddress, MacAddress_Validation_Dash_Regex).Success)
                {
                    formatedMacAddress = formatedMacAddress.Replace('-', ':');
                }
                // Convert Mac Address if plain
                else if (Regex.Match(macAddress, MacAddress_Validation_Plain_Regex).Success)
                {
                    // Each insert shifts later characters by one, hence offsets 2, 5, 8, 11 and
                    // 14: "AABBCCDDEEFF" becomes "AA:BB:CC:DD:EE:FF".
                    formatedMacAddress = formatedMacAddress.Insert(2, ":").Insert(5, ":").Insert(8, ":").Insert(11, ":").Insert(14, ":");
                }
            }
            return formatedMacAddress;
        }

        public static bool MacAddressIdentical(string macAddress1, string macAddress2)
        {
            // Null-conditionals keep null input from throwing, so two nulls compare equal;
            // "aa-bb-cc-dd-ee-ff" and "AABBCCDDEEFF" both become "AA:BB:CC:DD:EE:FF" and match.
            return FormatMacAddress(macAddress1)?.ToUpperInvariant() == FormatMacAddress(macAddress2)?.ToUpperInvariant();
        }
    }
}
