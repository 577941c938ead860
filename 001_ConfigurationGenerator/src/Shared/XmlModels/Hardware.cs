/*
 * Describes one hardware version with its list of Spec entries, and compares two instances by
 * Version, FmType and specs. FmType is marked XmlIgnore, so it is never written, and after
 * deserialization through the parameterless constructor it stays null unless code assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot(ElementName = "Hardware")]
    public sealed class Hardware : IEquatable<Hardware>
    {
        public Hardware() 
        {
            Specs = new List<Spec>();
        }

        public Hardware(string version, string fmType)
        {
            Version = version;
            FmType = fmType;
            Specs = new List<Spec>();
        }

        public Hardware(string version, string fmType, List<Spec> specs) : this(version, fmType)
        {
            // Replaces the empty list created by the chained constructor with the caller's list.
            // The list reference is shared with the caller, not copied.
            Specs = specs;
        }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlIgnore]
        public string FmType { get; set; }

        [XmlElement(ElementName = "Spec")]
        public List<Spec> Specs { get; set; }

        /// <summary>
        /// A null other always fails one of the first three checks. Specs are compared element by
        /// element, in order, through Spec.Equals, so the same ids in a different order count as
        /// unequal.
        /// </summary>
        public bool Equals(Hardware other) 
        {
            if (other?.Version != Version) return false;
            if (other?.FmType != FmType) return false;
            if (other == null) return false;

            return other.Specs.SequenceEqual(Specs);
        }
    }
}
