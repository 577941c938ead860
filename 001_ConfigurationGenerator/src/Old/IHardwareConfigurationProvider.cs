/*
 * Contract for reading serialized hardware version types from a stream.
 */
using System.IO;

namespace Configuration.Generator.Old
{
    public interface IHardwareConfigurationProvider
    {
        HardwareVersionTypes GetSerializedHardwareTypes(Stream stream);
    }
}
