using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator.New.Models
{
    /// <summary>
    /// Represents configuration element Software
    /// </summary>
    public class Software : ItemHolder
    {
        /// <summary>
        /// Software version
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Minimum configurator version required for this software version
        /// </summary>
        public Version MinimumConfigurator { get; set; }

        /// <summary>
        /// Hardwares for this software
        /// </summary>
        public ICollection<Hardware> Hardwares { get; set; }

        /// <summary>
        /// Title of the software
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Patch software version. Shows to which configuration generated differential patch
        /// </summary>
        public Version DiffFor { get; set; }

        /// <summary>
        /// A null DiffFor means no differential patch target.
        /// </summary>
        public bool HasDiffFor => DiffFor != null;

        public Software(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems)
            : base(element, addItems, removeItems)
        {
        }

        public Software()
        {
        }

        /// <summary>
        /// Returns the first hardware whose expanded versions include the exact string, so
        /// overlapping patterns resolve by document order.
        /// </summary>
        public bool TryGetHardware(string hardwareVersion, out Hardware hardware)
        {
            foreach (var hardwareElem in Hardwares)
            {
                if (hardwareElem.Versions.Contains(hardwareVersion))
                {
                    hardware = hardwareElem;
                    return true;
                }
            }

            hardware = null;
            return false;
        }
    }
}
