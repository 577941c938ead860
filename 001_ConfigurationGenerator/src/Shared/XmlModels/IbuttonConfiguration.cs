/*
 * Adds no members to ViewConfigurationBase and serializes under its own root element,
 * IbuttonConfiguration.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IbuttonConfiguration : ViewConfigurationBase
    {
    }
}
