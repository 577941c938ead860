/*
 * Wraps the software models built from the base-extension document. The collection is stored as
 * given, without copying.
 */
using System.Collections.Generic;

namespace Configuration.Generator.New.Models
{
    public class BaseExtension
    {
        /// <summary>
        /// Softwares
        /// </summary>
        public ICollection<Software> Softwares { get; }

        public BaseExtension(ICollection<Software> softwares)
        {
            Softwares = softwares;
        }
    }
}
