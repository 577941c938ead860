/*
 * Turns each spec XML element into a Spec model through the injected parser. It reads the
 * element's integer Id and the Item children under its Add and Remove elements. It yields one spec
 * per element, in input order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public class SpecFactory : ISpecFactory
    {
        private readonly IXElementParser _xElementParser;

        public SpecFactory(IXElementParser xElementParser)
        {
            // Null is rejected at construction, so BuildSpecs never runs without a parser.
            _xElementParser = xElementParser ?? throw new ArgumentNullException(nameof(xElementParser));
        }

        public ICollection<Models.Spec> BuildSpecs(ICollection<XElement> specElements)
        {
            // The capacity equals the input count because exactly one spec is produced per
            // element. A null collection throws here when Count is read.
            var specs = new List<Models.Spec>(specElements.Count);
            foreach (var specElement in specElements)
            {
                var specId = _xElementParser.ParseIntStrict(specElement, "Id");
                var addElements = _xElementParser.ParseElementsElements(specElement, "Add", "Item");
                var removeElements = _xElementParser.ParseElementsElements(specElement, "Remove", "Item");
                var spec = new Models.Spec(specElement, addElements, removeElements)
                {
                    Id = specId
                };
                specs.Add(spec);
            }

            return specs;
        }
    }
}
