/*
 * Two XML root models that add no members to ViewConfigurationBase; with no name given, XmlRoot
 * uses each class name as the root element name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix")]
    public class DallasConfiguration : ViewConfigurationBase
    {

    }

    [XmlRoot]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix")]
    public class Rs232Rs485Configuration : ViewConfigurationBase
    {

    }
}
