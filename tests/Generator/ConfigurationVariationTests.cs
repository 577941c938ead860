/*
 * Checks the list of variations that InitializeExistingConfigurations builds from the sample
 * documents: one entry per software and hardware version, hardware versions flattened only when
 * denormalizeHardwares is set, spec variations only when allowUnauthorizedSpecs is set, and
 * versions newer than the configurator dropped. Repeated software or hardware versions in an
 * edited copy must throw InvalidConfigurationException. Each provider comes from SampleDocuments
 * with its documents already loaded.
 */
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Xunit;

namespace Configurator.Tests.Generator
{
    public class ConfigurationVariationTests
    {
        [Fact]
        public void ListsOneVariationPerSoftwareAndHardwareFlattenedOnRequest()
        {
            var provider = SampleDocuments.Provider();

            provider.InitializeExistingConfigurations();
            // Without denormalizing, FMB1:2 has no entry of its own. The second call on the same
            // provider yields exactly the six entries below, so the list holds nothing left over
            // from the first call.
            Assert.DoesNotContain(provider.ExistingConfigurationVersions, v => v.HardwareVersion == "FMB1:2");
            provider.InitializeExistingConfigurations(denormalizeHardwares: true);

            // Software 1.0 gives four entries, one per hardware version, and 1.1 gives two, in
            // this order.
            Assert.Equal(new[]
                {
                    "1.0 FMB1:1 FMB100 Base firmware", "1.0 FMB1:2 FMB110 Base firmware", "1.0 FMB1:3 FMB120 Base firmware",
                    "1.0 FMB2:1 FMB200 Base firmware", "1.1 FMB1:1 FMB100 Extended firmware", "1.1 FMB2:1 FMB200 Extended firmware"
                },
                provider.ExistingConfigurationVersions.Select(v => $"{v.SoftwareVersion} {v.HardwareVersion} {v.FmType} {v.Title}"));
            // No entry carries a key, because spec variations are only listed when unauthorized
            // specs are allowed.
            Assert.All(provider.ExistingConfigurationVersions, v => Assert.Null(v.Key));
            // A device on 1.0.9 with FMB1:3 is served by the 1.0 entry for that hardware, the
            // newest one not above 1.0.9.
            Assert.True(provider.GetSupportedConfigurationVersion("1.0.9", "FMB1:3", 1).IsSuccess);
        }

        [Fact]
        public void SpecVariationsNeedAKeyUnlessUnauthorizedSpecsAreAllowed()
        {
            var provider = SampleDocuments.Provider();

            provider.InitializeExistingConfigurations(denormalizeHardwares: true, allowUnauthorizedSpecs: true);

            // Spec 2 variations appear for the three FMB1 hardware versions, and those three
            // account for the rise in the total from 6 to 9.
            Assert.Equal(new[] { "FMB1:1", "FMB1:2", "FMB1:3" },
                provider.ExistingConfigurationVersions.Where(v => v.Key?.SpecId == 2).Select(v => v.HardwareVersion));
            Assert.Equal(9, provider.ExistingConfigurationVersions.Count);
        }

        [Fact]
        public void LeavesOutVersionsThatNeedANewerConfigurator()
        {
            var provider = SampleDocuments.Provider(configurator: "1.0");

            provider.InitializeExistingConfigurations(denormalizeHardwares: true);

            // With configurator 1.0, every 1.1 entry is dropped and the four 1.0 entries remain.
            Assert.All(provider.ExistingConfigurationVersions, v => Assert.Equal("1.0", v.SoftwareVersion));
            Assert.Equal(4, provider.ExistingConfigurationVersions.Count);
        }

        [Fact]
        public void RefusesRepeatedSoftwareOrHardwareVersions()
        {
            // One edited copy gives the last Software element version 1.0 a second time. The other
            // adds to the first Software a Hardware element for FMB1:2, which the documents
            // already list.
            var repeatedSoftware = SampleDocuments.Provider(document: "BaseExtensions.xml",
                edit: xml => xml.Root.Elements("Software").Last().SetAttributeValue("Version", "1.0"));
            var repeatedHardware = SampleDocuments.Provider(document: "BaseExtensions.xml",
                edit: xml => xml.Root.Element("Software").Add(new XElement("Hardware", new XAttribute("Version", "FMB1:2"))));

            Assert.Throws<InvalidConfigurationException>(() => repeatedSoftware.InitializeExistingConfigurations());
            // The repeated hardware is checked with denormalizeHardwares set, the mode in which
            // FMB1:2 gets an entry of its own.
            Assert.Throws<InvalidConfigurationException>(() => repeatedHardware.InitializeExistingConfigurations(denormalizeHardwares: true));
        }
    }
}
