/*
 * Spec element identified only by its integer Id. Equals compares ids, so Hardware.Equals treats
 * specs with matching ids in the same order as equal.
 */
using System;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot(ElementName = "Spec")]
    public sealed class Spec : IEquatable<Spec>
    {
        [XmlAttribute]
        public int Id { get; set; }

        public Spec()
        {
        }

        public Spec(int id)
        {
            this.Id = id;
        }

        public bool Equals(Spec other)
        {
            // With a null other, other?.Id is null, so the comparison is false.
            return other?.Id == Id;
        }
    }
}
