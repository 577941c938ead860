/*
 * A spec with a numeric Id and its own add and remove items. Hardware.TryGetSpec finds it by that
 * Id.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.New.Models
{
    public class Spec : ItemHolder
    {
        public int Id { get; set; }

        public Spec(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems)
            : base(element, addItems, removeItems)
        {
        }

        public Spec()
        {
        }
    }
}
