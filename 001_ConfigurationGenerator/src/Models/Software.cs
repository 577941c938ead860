using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    /// <summary>
    /// One software version with its hardware entries and items.
    /// </summary>
    public class Software : ItemHolder, ISoftware
    {
        /// <summary>
        /// Version of this element.
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Minimum configurator that supports this software element.
        /// </summary>
        public Version MinimumConfigurator { get; set; }

        /// <summary>
        /// All IHardware elements that are used with software.
        /// </summary>
        public ICollection<Hardware> Hardwares { get; set; }

        /// <summary>
        /// Title of the software.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Reference to software that is diff applicable.
        /// </summary>
        public Version DiffFor { get; set; }

        /// <summary>
        /// Check if Software has reference to another on diff.
        /// </summary>
        public bool HasDiffFor => DiffFor != null;

        public Software(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems) : base(element, addItems, removeItems)
        {
        }

        public Software()
        {
        }

        /// <summary>
        /// Returns the first hardware whose Versions holds the exact string. Hardwares must be set,
        /// or this throws.
        /// </summary>
        public bool TryGetHardware(string hardwareVersion, out IHardware hardware)
        {
            foreach (Hardware hardwareToCompare in Hardwares)
            {
                if (hardwareToCompare.Versions.Contains(hardwareVersion))
                {
                    hardware = hardwareToCompare;
                    return true;
                }
            }

            hardware = null;
            return false;
        }
    }
}
