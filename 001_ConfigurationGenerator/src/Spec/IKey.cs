/*
 * Contract for a spec key: its raw string, display data, validity flag and the spec id it refers
 * to.
 */
namespace Configuration.Generator.Spec
{
    public interface IKey
    {
        string Description { get; }
        bool IsValid { get; }
        string KeyString {  get; }
        string Name { get;  }
        int SpecId { get; }
    }
}
