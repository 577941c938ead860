using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator
{
    /// <summary>
    /// Helpers that index XML children by attribute so elements can be looked up and merged.
    /// </summary>
    public interface IConfigurationFormatter
    {
        /// <summary>
        /// Looks up each subject element in searchDictionary by the value of attributeName.
        /// </summary>
        void MatchAndAddElements(ICollection<XElement> subjectCollection, Dictionary<string, XElement> searchDictionary, string attributeName);

        /// <summary>
        /// Parses children of a root element to a dictionary.
        /// </summary>
        /// <param name="rootElement">The root element to parse.</param>
        /// <param name="arrayElementName">Tag name of the child collection.</param>
        /// <param name="keyAttribute">Name of the key attribute the child tag has, which is used as key in dictionary</param>
        Dictionary<string , XElement> ParseChildrenToDictionary( XElement rootElement , string arrayElementName , string keyAttribute );

        /// <summary>
        /// Groups descendants into lists under one key, so a repeated key keeps every element
        /// instead of failing.
        /// </summary>
        Dictionary<string , List<XElement>> ParseDescendantNodes( XElement rootElement , params string[ ] requiredAttributes );
    }
}
