using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    /// <summary>
    /// Element with its own add and remove item lists.
    /// </summary>
    public abstract class ItemHolder : ConfigurationElement
    {
        /// <summary>
        /// Stores the caller's collections as given, not copies of them.
        /// </summary>
        public ItemHolder(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems) : base(element)
        {
            AddItems = addItems;
            RemoveItems = removeItems;
        }

        /// <summary>
        /// No XML element; starts with empty, writable item lists.
        /// </summary>
        public ItemHolder() : base(null)
        {
            AddItems = new List<XElement>();
            RemoveItems = new List<XElement>();
        }

        /// <summary>
        /// Elements that are added in this configuration element.
        /// </summary>
        public ICollection<XElement> AddItems { get; }

        /// <summary>
        /// Elements that are removed in this configuration element.
        /// </summary>
        public ICollection<XElement> RemoveItems { get; }
    }
}
