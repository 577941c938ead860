/*
 * Builds a BaseExtension model from the root of the base-extension document. Only the direct
 * "Software" children are taken, through the element parser. The software factory turns them into
 * models, and the result is wrapped. Software elements nested deeper are not seen.
 */
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public class BaseExtensionFactory : IBaseExtensionFactory
    {
        private readonly ISoftwareFactory _softwareFactory;
        private readonly IXElementParser _xElementParser;

        public BaseExtensionFactory(ISoftwareFactory softwareFactory, IXElementParser xElementParser)
        {
            _softwareFactory = softwareFactory;
            _xElementParser = xElementParser;
        }

        public BaseExtension BuildBaseExtension(XElement baseExtensionsElement)
        {
            var softwareElements = _xElementParser.ParseElements(baseExtensionsElement, "Software");
            var softwares = _softwareFactory.BuildSoftwares(softwareElements);
            return new BaseExtension(softwares);
        }
    }
}
