/*
 * Base for model types that keep the XML element they came from. ToString returns that element's
 * XML text.
 */
using System.Xml.Linq;

namespace Configuration.Generator.New.Models
{
    public class ConfigurationElement
    {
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
