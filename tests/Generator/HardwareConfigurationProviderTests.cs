/*
 * Expects GetSerializedHardwareTypes to read every HardwareVersionType element of a stream into
 * Types, in document order, with its Version and FmType attributes.
 */
using System.IO;
using System.Text;
using Configuration.Generator;
using Xunit;

namespace Configurator.Tests
{
    public class HardwareConfigurationProviderTests
    {
        [Fact]
        public void ReadsEveryHardwareVersionTypeOfTheDocument()
        {
            const string xml = "<HardwareVersionTypes><HardwareVersionType Version=\"FMB1:1\" FmType=\"FMB100\"/><HardwareVersionType Version=\"FMB1:2\" FmType=\"FMB110\"/></HardwareVersionTypes>";

            var types = new HardwareConfigurationProvider().GetSerializedHardwareTypes(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

            Assert.Equal(new[] { "FMB1:1/FMB100", "FMB1:2/FMB110" }, System.Array.ConvertAll(types.Types, t => t.Version + "/" + t.FmType));
        }
    }
}
