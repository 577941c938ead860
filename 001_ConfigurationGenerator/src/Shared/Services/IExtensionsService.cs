/*
 * Contract for a registry of keys indexed by spec id, with registration, removal and a per-spec
 * usability check.
 */
using System.Collections.Generic;
using Configuration.Generator.Spec;

namespace Configuration.Generator.Shared.Services
{
    public interface IExtensionsService
    {
        Dictionary<int , Key> Keys{ get; }

        IKey CanUse( int specId );

        bool Register( Key newKey );

        bool RemoveKey( Key key );
    }
}
