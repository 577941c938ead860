using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.New.Models
{
    /// <summary>
    /// Base for models carrying add and remove rules taken from their source element.
    /// </summary>
    public abstract class ItemHolder : ConfigurationElement
    {
        /// <summary>
        /// Elements that has to be added
        /// </summary>
        public ICollection<XElement> AddItems { get; }

        /// <summary>
        /// Elements that has to be removed
        /// </summary>
        public ICollection<XElement> RemoveItems { get; }

        public ItemHolder(XElement element, ICollection<XElement> addItems, ICollection<XElement> removeItems)
            : base(element)
        {
            AddItems = addItems;
            RemoveItems = removeItems;
        }

        /// <summary>
        /// Parameterless models start with empty, writable rule lists and no element.
        /// </summary>
        public ItemHolder() : base(null)
        {
            AddItems = new List<XElement>();
            RemoveItems = new List<XElement>();
        }
    }
}
