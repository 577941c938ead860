/*
 * A UiControl subtype with no added members, used for the geofencing output control.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    public sealed class GeozoneItem : UiControl
    {
    }
}
