/*
 * Contract for building a collection of Software models from a collection of XML elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface ISoftwareFactory
    {
        ICollection<Software> BuildSoftwares( ICollection<XElement> softwareElements );
    }
}
