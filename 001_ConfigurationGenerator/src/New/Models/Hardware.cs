using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator.New.Models
{
    /// <summary>
    /// Represents configuration element Hardware
    /// </summary>
    public class Hardware : ItemHolder
    {
        /// <summary>
        /// Full Hardware version section
        /// </summary>
        public string FullVersion { get; set; }

        /// <summary>
        /// Hardware versions parsed from full version pattern
        /// I.E. FMB8:0,[1-3],5 -> FMB8:0; FMB8:1; FMB8:2; FMB8:3; FMB8:5
        /// </summary>
        public IEnumerable<string> Versions { get; set; }

        /// <summary>
        /// Specs section
        /// </summary>
        public ICollection<Spec> Specs { get; set; }

        /// <summary>
        /// Element or combination of elements from previous versions that this element extends
        /// </summary>
        public string Extends { get; set; }

        /// <summary>
        /// Flag for if the element extends another element or combination of elements
        /// </summary>
        public bool HasExtends => Extends != null;

        /// <summary>
        /// The software that contains this Hardware element
        /// </summary>
        public Software ParentSoftware { get; set; }

        /// <summary>
        /// Element plus its Add/Item and Remove/Item children.
        /// </summary>
        public Hardware(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems)
            : base(element, addItems, removeItems)
        {
        }

        public Hardware()
        {
        }

        /// <summary>
        /// Returns the first spec with this id; Specs must be set or this throws.
        /// </summary>
        public bool TryGetSpec(int id, out Spec spec)
        {
            spec = Specs.FirstOrDefault(s => s.Id == id);
            return spec != null;
        }
    }
}
