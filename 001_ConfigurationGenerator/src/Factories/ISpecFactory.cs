/*
 * Contract for turning spec XML elements into Spec models, which SpecFactory implements.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface ISpecFactory
    {
        ICollection<Models.Spec> BuildSpecs(ICollection<XElement> specElements);
    }
}
