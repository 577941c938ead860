using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.New.Models;

namespace Configuration.Generator.New.Factories
{
    /// <summary>
    /// Builds Spec models from spec XML elements.
    /// </summary>
    public interface ISpecFactory
    {
        ICollection<Spec> BuildSpecs(ICollection<XElement> specElements);
    }
}
