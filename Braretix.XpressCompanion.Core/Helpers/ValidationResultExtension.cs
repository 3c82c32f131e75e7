/*
 * Turns an MvvmValidation result's error list into an ObservableDictionary keyed by each error's
 * target text, joining several errors for the same target with newlines. One method builds a new
 * dictionary, and the other clears and refills an existing one, keeping the same instance.
 */
using System;

namespace Braretix.XpressCompanion.Core.Helpers
{
    public static class ValidationResultExtension
    {
        public static ObservableDictionary<string, string> AsObservableDictionary(
            this MvvmValidation.ValidationResult result)
        {
            var validatorDictionary = new ObservableDictionary<string, string>();

            foreach (var message in result.ErrorList)
            {
                var key = message.Target.ToString();
                var value = message.ErrorText;

                // A repeated target appends to the earlier text, so the errors "Required" then
                // "Too short" for one target become "Required", a newline, then "Too short".
                if (validatorDictionary.ContainsKey(key))
                    validatorDictionary[key] = validatorDictionary[key] + Environment.NewLine + value;
                else
                    validatorDictionary[key] = value;
            }

            return validatorDictionary;

        }

        public static void RefreshObservableDictionary(
            this ObservableDictionary<string, string> dictionary,
            MvvmValidation.ValidationResult result)
        {
            // Clearing first drops targets whose errors no longer appear in the new result.
            dictionary.Clear();

            foreach (var message in result.ErrorList)
            {
                var key = message.Target.ToString();
                var value = message.ErrorText;

                if (dictionary.ContainsKey(key))
                    dictionary[key] = dictionary[key] + Environment.NewLine + value;
                else
                    dictionary[key] = value;
            }
        }
    }
}
