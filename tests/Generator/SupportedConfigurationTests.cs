/*
 * Checks GetSupportedConfigurationVersion, which takes a device software version, a hardware
 * version and a spec id. ProviderWith skips the documents: it builds ConfigurationProvider with a
 * new ExtensionsService and sets a fixed list of variations. The result must be the newest entry
 * for that hardware whose version is not above the device's. It must fail when no entry fits, when
 * the hardware is empty, or when the spec is not unlocked by a key.
 */
using Configuration.Generator;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Spec;
using Xunit;

namespace Configurator.Tests
{
    public class SupportedConfigurationTests
    {
        private static ConfigurationProvider ProviderWith(params ExistingConfigurationVersion[] versions)
        {
            var provider = new ConfigurationProvider(new ExtensionsService());
            provider.SetExistingConfigurationVersions(versions);
            return provider;
        }

        /// <summary>
        /// A null key stands for a variation without a spec.
        /// </summary>
        private static ExistingConfigurationVersion Version(string software, string hardware, IKey key = null) =>
            new ExistingConfigurationVersion { SoftwareVersion = software, HardwareVersion = hardware, Key = key };

        [Fact]
        public void PicksTheNewestVersionNotAboveTheDevicesOne()
        {
            // For 3.1 on FMB1:1, 3.2 is above the device's version and the 3.1 entry belongs to
            // FMB1:2. That leaves 3.0 and 3.1.0, and 3.1.0 wins, so 3.1.0 counts as not above 3.1.
            var provider = ProviderWith(Version("3.0", "FMB1:1"), Version("3.2", "FMB1:1"), Version("3.1.0", "FMB1:1"), Version("3.1", "FMB1:2"));

            var result = provider.GetSupportedConfigurationVersion("3.1", "FMB1:1", 1);

            Assert.True(result.IsSuccess);
            Assert.Equal("3.1.0", result.Value.SoftwareVersion);
            Assert.Equal("FMB1:1", result.Value.HardwareVersion);
        }

        [Fact]
        public void FailsWhenNoVersionFitsOrTheDeviceGaveNone()
        {
            var provider = ProviderWith(Version("3.2", "FMB1:1"), Version("1.0", "FMB1:1", new SimpleKey(2)));

            // Only 3.2 is above 3.1. The 1.0 entry is below it but is keyed to spec 2 while spec 1
            // is asked, so nothing fits.
            Assert.True(provider.GetSupportedConfigurationVersion("3.1", "FMB1:1", 1).IsFailure);
            Assert.True(provider.GetSupportedConfigurationVersion("3.3", "FMB1:9", 1).IsFailure);
            Assert.True(provider.GetSupportedConfigurationVersion("3.3", "", 1).IsFailure);
        }

        [Fact]
        public void RefusesASpecThatNoKeyUnlocks()
        {
            // The entry is keyed to spec 7, but the new ExtensionsService holds no key for it, so
            // asking for spec 7 fails with an error naming the spec id.
            var provider = ProviderWith(Version("1.0", "FMB1:1", new SimpleKey(7)));

            var result = provider.GetSupportedConfigurationVersion("1.0", "FMB1:1", 7);

            Assert.True(result.IsFailure);
            Assert.Contains("spec Id: 7", result.Error);
        }
    }
}
