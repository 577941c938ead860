/*
 * Adds no members to ViewConfigurationBase and serializes under its own root,
 * IbuttonLogScenarioConfiguration.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IbuttonLogScenarioConfiguration : ViewConfigurationBase
    {
    }
}
