/*
 * Minimal key carrying only a spec id; its other members stay null or false, so IsValid is false.
 */
namespace Configuration.Generator.Spec
{
    public class SimpleKey : IKey
    {
        public string Description { get; }
        public bool IsValid { get; }
        public string KeyString { get; }
        public string Name { get; }
        public int SpecId { get; }

        public SimpleKey(int specId)
        {
            SpecId = specId;
        }
    }
}
