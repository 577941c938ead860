/*
 * Contract for expanding a hardware version pattern into the individual version strings it names.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Interpreters
{
    public interface IHardwareVersionInterpreter
    {
        IEnumerable<string> ParseHardwareVersions( string pattern );
    }
}
