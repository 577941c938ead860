using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    /// <summary>
    /// One hardware entry of a software version, with its items and specs.
    /// </summary>
    public class Hardware : ItemHolder, IHardware
    {
        /// <summary>
        /// This version is hardware version joined to one string. Like 1.0.1-1.0.2. Pattern: HardwareVersion-HardwareVersionTo
        /// </summary>
        public string FullVersion { get; set; }

        /// <summary>
        /// All hardware versions, it was (or is) implemented in. Like 1.0.0, 1.0.1, 1.0.2
        /// </summary>
        public IEnumerable<string> Versions { get; set; }

        /// <summary>
        /// Hardware module specs description.
        /// </summary>
        public ICollection<Spec> Specs { get; set; }

        /// <summary>
        /// References other hardware element versions from which this one is copied.
        /// Pattern: 1.1.53-1.2.54
        /// </summary>
        public string Extends { get; set; }

        /// <summary>
        /// Check if Hardware has reference to extend from on some other version.
        /// </summary>
        public bool HasExtends => Extends != null;

        /// <summary>
        /// Software - parent of this Hardware element.
        /// </summary>
        public Software ParentSoftware { get; set; }

        public Hardware(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems) : base(element, addItems, removeItems)
        {
        }

        /// <summary>
        /// Leaves Versions, Specs and Element null. TryGetSpec needs Specs to be set.
        /// </summary>
        public Hardware()
        {
        }

        /// <summary>
        /// Tries to get spec by given id.
        /// </summary>
        public bool TryGetSpec(int id, out Spec spec)
        {
            spec = Specs.FirstOrDefault(s => s.Id == id);
            return spec != null;
        }
    }
}
