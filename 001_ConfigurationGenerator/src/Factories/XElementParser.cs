/*
 * Reads child elements and attributes from XML configuration elements. The "Strict" variants throw
 * InvalidConfigurationException, with the element at fault, when an attribute is missing. The
 * "Loose" variants return null instead. A value that is present but cannot be parsed throws in
 * both variants. Element lookups copy the matching direct children into a list, so later edits to
 * the XML do not change a list already returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Factories
{
    public class XElementParser : IXElementParser
    {
        public ICollection<XElement> ParseElements(XElement element, string elementName)
        {
            return element.Elements(elementName).ToList();
        }

        /// <summary>
        /// Goes two levels down: the second-name children of every first-name child, kept in
        /// document order. An element with no first-name children gives an empty list.
        /// </summary>
        public ICollection<XElement> ParseElementsElements(XElement element, string firstChildName, string secondChildName)
        {
            return element.Elements(firstChildName).Elements(secondChildName).ToList();
        }

        /// <summary>
        /// Version.TryParse needs at least major and minor, so "2.1" parses but "2" throws here.
        /// </summary>
        public Version ParseVersionStrict(XElement element, string versionAttribute)
        {
            var versionString = (string)element.Attribute(versionAttribute) ??
                                throw new InvalidConfigurationException($"Attribute '{versionAttribute}' is not specified for the element.", element);

            if (!Version.TryParse(versionString, out var version))
            {
                throw new InvalidConfigurationException($"Failed to parse '{versionAttribute}' attribute. Value '{versionString}' is not of type Version.", element);
            }
            return version;
        }

        /// <summary>
        /// A missing attribute returns null. An attribute that is present but malformed still
        /// throws, so callers can tell "not given" from "wrong".
        /// </summary>
        public Version ParseVersionLoose(XElement element, string versionAttribute)
        {
            var versionString = (string)element.Attribute(versionAttribute);
            if (versionString == null)
            {
                return null;
            }

            if (!Version.TryParse(versionString, out var version))
            {
                throw new InvalidConfigurationException($"Failed to parse '{versionAttribute}' attribute. Value '{versionString}' is not of type Version.", element);
            }
            return version;
        }

        /// <summary>
        /// Throws for a missing attribute and for any text int.TryParse rejects, including values
        /// outside the Int32 range.
        /// </summary>
        public int ParseIntStrict(XElement element, string attributeName)
        {
            if (!int.TryParse((string)element.Attribute(attributeName) ?? throw new InvalidConfigurationException($"Attribute '{attributeName}' is not specified for the element.", element)
                , out var parsedInt)) throw new InvalidConfigurationException($"Failed to parse '{attributeName}' int attribute.", element);

            return parsedInt;
        }

        public string ParseAttributeLoose(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute);
        }

        public string ParseAttributeStrict(XElement element, string attribute)
        {
            return (string)element.Attribute(attribute) ?? throw new InvalidConfigurationException($"Attribute '{attribute}' not specified for the element.", element);
        }
    }
}
