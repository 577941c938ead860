using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    /// <summary>
    /// Software version whose items and hardware entries the compiler collects.
    /// </summary>
    public interface ISoftware
    {
        Version Version { get; }
        ICollection<XElement> AddItems { get; }
        ICollection<XElement> RemoveItems { get; }
        bool TryGetHardware(string hardwareVersion, out IHardware hardware);
    }
}
