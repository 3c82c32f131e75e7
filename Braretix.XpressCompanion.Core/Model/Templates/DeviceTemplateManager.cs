/*
 * Loads device templates from an embedded XML resource into a dictionary keyed by the lower-cased
 * host id prefix, and answers lookups by that prefix. The single instance reads the resource
 * ending in DeviceTemplates.xml when it is constructed. Each DeviceTemplate element is decoded
 * through GetAttributeValue, which replaces {key} or {key:default} placeholders in the attribute
 * text. Templates without a host id prefix are dropped, since no lookup could reach them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Braretix.XpressCompanion.Core.Model.Templates
{
    public class DeviceTemplateManager
    {
        private static DeviceTemplateManager m_Instance;
        /// <summary>
        /// The initializer runs once when the type is initialized, so the private constructor and
        /// its resource read happen a single time.
        /// </summary>
        public static DeviceTemplateManager Instance = m_Instance ?? (m_Instance = new DeviceTemplateManager());

        private Dictionary<string, DeviceTemplate> m_DeviceTemplates = new Dictionary<string, DeviceTemplate>();

        private DeviceTemplateManager()
        {
            this.ReadDeviceTemplatesFromResource("DeviceTemplates.xml");
        }

        public void ReadDeviceTemplatesFromResource(string resourceName)
        {
            Assembly assembly = this.GetType().GetTypeInfo().Assembly;

            // find the resource file
            string resourceFile = assembly.GetManifestResourceNames().First(res => res.EndsWith(resourceName));

            using (var stream = assembly.GetManifestResourceStream(resourceFile))
            {
                this.ReadDeviceTemplateDefinitions(stream);
            }
        }

        public void ReadDeviceTemplateDefinitions(System.IO.Stream stream)
        {
            XDocument doc = XDocument.Load(stream);
            // The dictionary is cleared only after the XML has loaded, so a stream that fails to
            // parse leaves the previous templates in place.
            this.m_DeviceTemplates.Clear();

            foreach (XElement node in doc.Elements("DeviceTemplates").Elements("DeviceTemplate"))
            {
                // create DeviceTemplate instance
                DeviceTemplate deviceTemplate = new DeviceTemplate(this);
                deviceTemplate.DecodeDeviceTemplate(node);

                // update device templates dictionary with the 'hostIdPrefix' as key 
                if (!string.IsNullOrEmpty(deviceTemplate.HostIdPrefix))
                {
                    // Add throws on a repeated prefix, and lower-casing makes the comparison
                    // case-insensitive: "AB" and "ab" clash.
                    this.m_DeviceTemplates.Add(deviceTemplate.HostIdPrefix.ToLower(), deviceTemplate);
                }
            }
        }

        /// <summary>
        /// A missing attribute yields the string form of defaultValue, or null when defaultValue is
        /// null.
        /// </summary>
        public string GetAttributeValue(string attributeName, XElement fromNode, object defaultValue)
        {
            string text = (string)fromNode.Attribute(attributeName);
            if (text == null)
            {
                return defaultValue?.ToString();
            }
            string pattern = string.Empty;

            pattern += @"\{";
            pattern += @"(\s*)?";
            pattern += @"(?<key>[^}:\s]+)";
            // Matches a braced key with an optional colon and default: "{model : X1}" gives the
            // key "model" and the default "X1".
            pattern += @"\s*(:\s*(?<defaultValue>[^}]+))?(\s*)?";
            pattern += @"\}";
            foreach (Match match in Regex.Matches(text, pattern, RegexOptions.IgnoreCase))
            {
                if (match.Groups["defaultValue"].Success)
                {
                    // Replace swaps every occurrence of that placeholder text in the string, while
                    // the matches themselves come from the original text.
                    text = text.Replace(match.Value, this.GetVariableValue(match.Groups["key"].Value, match.Groups["defaultValue"].Value.Trim()));
                }
                else
                {
                    text = text.Replace(match.Value, this.GetVariableValue(match.Groups["key"].Value, string.Empty));
                }
            }
            return text;
        }

        /// <summary>
        /// Resolves a placeholder to its default, or to the key name itself when there is none, so
        /// "{model}" becomes "model".
        /// </summary>
        protected virtual string GetVariableValue(string keyword, string defaultValue)
        {
            // return the 'defaultValue' if any
            if (!string.IsNullOrEmpty(defaultValue))
            {
                return defaultValue;
            }
            
            // else return the keyword
            return keyword;
        }

        /// <summary>
        /// Returns null for a null or empty prefix and for an unknown one; the prefix is
        /// lower-cased like the stored keys, so the lookup ignores case.
        /// </summary>
        public DeviceTemplate GetTemplateForHostIdPrefix(string hostIdPrefix)
        {
            if (string.IsNullOrEmpty(hostIdPrefix))
            {
                return null;
            }

            DeviceTemplate template = null;
            this.m_DeviceTemplates.TryGetValue(hostIdPrefix.ToLower(), out template);
            return template;
        }
    }
}
