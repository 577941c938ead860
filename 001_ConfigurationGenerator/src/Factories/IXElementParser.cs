using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Factories
{
    /// <summary>
    /// Attribute and child lookups on XElement. Strict variants are for required values and loose
    /// variants for optional ones.
    /// </summary>
    public interface IXElementParser
    {
        /// <summary>
        /// Parses an element attribute.
        /// </summary>
        /// <param name="element">XElement to parse the attribute of.</param>
        /// <param name="attribute">Name of the attribute to parse.</param>
        string ParseAttributeLoose(XElement element, string attribute);
        /// <summary>
        /// Used for attributes that must be present; contrast with ParseAttributeLoose.
        /// </summary>
        string ParseAttributeStrict(XElement element, string attribute);
        ICollection<XElement> ParseElements(XElement element, string elementName);
        /// <summary>
        /// Reads grandchildren, as in Add/Item, where a container element groups the items.
        /// </summary>
        ICollection<XElement> ParseElementsElements(XElement element, string firstChildName, string secondChildName);
        /// <summary>
        /// Parses an element attribute to an integer.
        /// </summary>
        /// <param name="element">XElement to parse the attribute of.</param>
        /// <param name="attributeName">Name of the attribute to parse.</param>
        int ParseIntStrict(XElement element, string attributeName);
        /// <summary>
        /// Used for versions that must be present.
        /// </summary>
        System.Version ParseVersionStrict(XElement element, string versionAttribute);
        /// <summary>
        /// For optional version attributes; the result may not be a usable version.
        /// </summary>
        System.Version ParseVersionLoose(XElement element, string versionAttribute);
    }
}
