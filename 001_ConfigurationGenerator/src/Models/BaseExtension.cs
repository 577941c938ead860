/*
 * Holds the softwares parsed from the base-extension document, which GenerateConfiguration filters
 * by version.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Models
{
    public class BaseExtension
    {
        public ICollection<Software> Softwares { get; }

        public BaseExtension(ICollection<Software> softwares)
        {
            Softwares = softwares;
        }
    }
}
