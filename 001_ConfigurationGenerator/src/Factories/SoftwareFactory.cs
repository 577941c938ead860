/*
 * Converts Software XML elements into Software models, one per element and in document order. Each
 * element supplies versions and a title through the parser, plus the Item elements under its Add
 * and Remove children. Its Hardware children are passed to the hardware factory together with the
 * newly created Software, so each built Hardware points back to it as parent. An exception from
 * the parser or the hardware factory ends the whole call, and no list is returned.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public class SoftwareFactory : ISoftwareFactory
    {
        private readonly IHardwareFactory _hardwareFactory;
        private readonly IXElementParser _xElementParser;

        public SoftwareFactory(IHardwareFactory hardwareFactory, IXElementParser xElementParser)
        {
            _hardwareFactory = hardwareFactory;
            _xElementParser = xElementParser;
        }

        /// <summary>
        /// Builds software models in document order; Version, MinimumConfigurator and Title are
        /// required, DiffFor optional.
        /// </summary>
        public ICollection<Software> BuildSoftwares(ICollection<XElement> softwareElements)
        {
            var softwares = new List<Software>(softwareElements.Count);

            foreach (var softwareElement in softwareElements)
            {
                // Both values must be present and must parse with Version.TryParse, such as
                // "1.2.3"; otherwise the parser throws with this element attached.
                var softwareVersion = _xElementParser.ParseVersionStrict(softwareElement, "Version");
                var softwareMinimumConfigurator = _xElementParser.ParseVersionStrict(softwareElement, "MinimumConfigurator");
                // DiffFor becomes null when the attribute is absent, but a present value that does
                // not parse still throws.
                var softwareDiffFor = _xElementParser.ParseVersionLoose(softwareElement, "DiffFor");
                var title = _xElementParser.ParseAttributeStrict(softwareElement, "Title");
                var addItems = _xElementParser.ParseElementsElements(softwareElement, "Add", "Item");
                var removeItems = _xElementParser.ParseElementsElements(softwareElement, "Remove", "Item");
                var hardwareElements = _xElementParser.ParseElements(softwareElement, "Hardware");

                var software = new Software(softwareElement, addItems, removeItems)
                {
                    Version = softwareVersion,
                    MinimumConfigurator = softwareMinimumConfigurator,
                    Title = title,
                    DiffFor = softwareDiffFor
                };

                // Hardwares are built after the software exists so each can reference it as
                // parent.
                software.Hardwares = _hardwareFactory.BuildHardwares(hardwareElements, software);
                // The software is added only after its hardwares were built without error.
                softwares.Add(software);
            }

            return softwares;
        }
    }
}
