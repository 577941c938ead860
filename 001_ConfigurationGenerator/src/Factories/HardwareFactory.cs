/*
 * Turns each Hardware XML element into a Hardware model for a given parent Software. For each
 * element, the parser supplies the raw Version pattern, the optional Extends value, and the Item
 * elements found under Add and Remove children. The spec factory builds the Spec children, and the
 * version interpreter expands the pattern into concrete version strings. Any exception from these
 * calls ends the whole call, and no list is returned.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public class HardwareFactory : IHardwareFactory
    {
        private readonly ISpecFactory _specFactory;
        private readonly IXElementParser _xElementParser;
        private readonly IHardwareVersionInterpreter _hardwareVersionInterpreter;

        public HardwareFactory(ISpecFactory specFactory, IXElementParser xElementParser, IHardwareVersionInterpreter hardwareVersionInterpreter)
        {
            _specFactory = specFactory;
            _xElementParser = xElementParser;
            _hardwareVersionInterpreter = hardwareVersionInterpreter;
        }

        /// <summary>
        /// Builds hardware models in document order; the Version pattern is required and expanded
        /// at build time, so a bad pattern fails the whole build.
        /// </summary>
        public ICollection<Hardware> BuildHardwares(ICollection<XElement> hardwareElements, Software parentSoftware)
        {
            // Capacity is preset to the element count because exactly one Hardware is added per
            // element, in input order.
            var hardwares = new List<Hardware>(hardwareElements.Count);

            foreach (var hardwareElement in hardwareElements)
            {
                // A missing Version throws here, before this element's Add, Remove or Spec
                // children are read.
                var hardwareVersionPattern = _xElementParser.ParseAttributeStrict(hardwareElement, "Version");

                // A null Extends means the hardware extends nothing.
                var extends = _xElementParser.ParseAttributeLoose(hardwareElement, "Extends");

                var addItems = _xElementParser.ParseElementsElements(hardwareElement, "Add", "Item");
                var removeItems = _xElementParser.ParseElementsElements(hardwareElement, "Remove", "Item");

                var specElements = _xElementParser.ParseElements(hardwareElement, "Spec");
                var specs = _specFactory.BuildSpecs(specElements);

                // FullVersion keeps the raw pattern while Versions holds its expansion:
                // "FMB8:[1-3]" gives FMB8:1, FMB8:2 and FMB8:3. The expansion runs inside the
                // initializer, after the specs are built, so a bad pattern throws before this
                // hardware is added.
                var hardware = new Hardware(hardwareElement, addItems, removeItems)
                {
                    FullVersion = hardwareVersionPattern,
                    Specs = specs,
                    Extends = extends,
                    ParentSoftware = parentSoftware,
                    Versions = _hardwareVersionInterpreter.ParseHardwareVersions(hardwareVersionPattern)
                };
                hardwares.Add(hardware);
            }

            return hardwares;
        }
    }
}
