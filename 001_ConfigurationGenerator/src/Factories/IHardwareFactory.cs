/*
 * Contract for building Hardware models from XML elements, each tied to the Software that owns
 * them.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface IHardwareFactory
    {
        ICollection<Hardware> BuildHardwares( ICollection<XElement> hardwareElements , Software parentSoftware );
    }
}
