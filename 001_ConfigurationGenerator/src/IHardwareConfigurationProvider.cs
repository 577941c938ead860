/*
 * Contract for reading hardware version types from a stream.
 */
using System.IO;

namespace Configuration.Generator
{
    public interface IHardwareConfigurationProvider
    {
        HardwareVersionTypes GetSerializedHardwareTypes(Stream stream);
    }
}
