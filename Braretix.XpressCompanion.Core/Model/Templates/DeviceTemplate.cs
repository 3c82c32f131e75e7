/*
 * Holds one device model description read from an XML element: hostname prefix, host id prefix,
 * model type and model name. Attribute reading goes through the owning DeviceTemplateManager, so
 * placeholder substitution happens there, and any missing attribute becomes an empty string.
 */
using System.Xml.Linq;

namespace Braretix.XpressCompanion.Core.Model.Templates
{
    public class DeviceTemplate
    {
        private DeviceTemplateManager m_TemplateManager;

        public string HostNamePrefix { get; private set; }
        public string HostIdPrefix { get; private set; }

        public string ModelType { get; private set; }
        public string ModelName { get; private set; }

        public DeviceTemplate(DeviceTemplateManager manager)
        {
            this.m_TemplateManager = manager;
        }

        public void DecodeDeviceTemplate(XElement node)
        {
            this.HostNamePrefix = this.m_TemplateManager.GetAttributeValue("hostNamePrefix", node, string.Empty);
            this.HostIdPrefix = this.m_TemplateManager.GetAttributeValue("hostIdPrefix", node, string.Empty);
            this.ModelType = this.m_TemplateManager.GetAttributeValue("modelType", node, string.Empty);
            this.ModelName = this.m_TemplateManager.GetAttributeValue("modelName", node, string.Empty);
        }

        /// <summary>
        /// Returns the model name, which is empty when the modelName attribute was absent.
        /// </summary>
        public override string ToString()
        {
            return this.ModelName;
        }
    }
}
