/*
 * Contract for turning the base extensions XML element into one BaseExtension model.
 */
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface IBaseExtensionFactory
    {
        BaseExtension BuildBaseExtension(XElement baseExtensionsElement);
    }
}
