using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    /// <summary>
    /// Hardware entry of a software version, with its items, specs and the versions it extends.
    /// </summary>
    public interface IHardware
    {
        string Extends { get; }
        bool HasExtends { get; }
        ICollection<XElement> AddItems { get; }
        ICollection<XElement> RemoveItems { get; }
        bool TryGetSpec(int id, out Spec spec);
    }
}
