/*
 * Base for model classes that wrap the XML element they were built from; ToString returns that
 * element's XML text.
 */
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    public class ConfigurationElement
    {
        /// <summary>
        /// Returns xml representation of this element.
        /// </summary>
        public XElement Element { get; }

        public ConfigurationElement(XElement element)
        {
            Element = element;
        }

        public override string ToString()
        {
            return Element.ToString();
        }
    }
}
