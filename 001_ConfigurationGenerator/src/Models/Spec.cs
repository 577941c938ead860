/*
 * A hardware spec with a numeric Id and its own add and remove items, found through
 * Hardware.TryGetSpec by that Id.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    public class Spec : ItemHolder
    {
        public int Id { get; set; }

        public Spec(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems) : base(element, addItems, removeItems)
        {
        }

        public Spec()
        {
        }
    }
}
