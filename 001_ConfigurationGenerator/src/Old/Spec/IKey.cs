/*
 * Read-only view of a key: its text, name, description, validity flag and spec id.
 */
using System.ComponentModel;

namespace Configuration.Generator.Old.Spec
{
    public interface IKey
    {
        string Description { get; }
        bool IsValid { get; }
        string KeyString { get; }
        string Name { get; }
        int SpecId { get; }
    }
}
