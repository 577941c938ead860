/*
 * Checks that the provider can load its documents from resources named in the settings instead of
 * files. The first test expects the same variation count as the file-based sample documents, 6,
 * and a layout identical to the one built from those files. The second test expects an unknown
 * resource to throw before anything is loaded.
 */
using System;
using System.Linq;
using Configuration.Generator;
using Configuration.Generator.Example;
using Unity;
using Xunit;

namespace Configurator.Tests.Generator
{
    public class BrandDocumentsTests
    {
        /// <summary>
        /// The settings take the names in the order base extensions, base, collections, hardware,
        /// lists, followed by the configurator version and the inheritance flag; only the
        /// collections name differs between the tests.
        /// </summary>
        private static IConfigurationProvider BrandProvider(string collections) =>
            Program.CreateContainer(new ConfigurationSettings("Brand.BaseExtensions.xml", "Brand.Base.xml", collections,
                "Brand.Hardware.xml", "Brand.Lists.xml", new Version(1, 1), true)).Resolve<IConfigurationProvider>();

        [Fact]
        public void LoadsTheDocumentsFromTheBrandAssembly()
        {
            var provider = BrandProvider("Brand.Collections.xml");

            provider.InitializeDocumentsFromAssembly();
            provider.InitializeExistingConfigurations(denormalizeHardwares: true);

            Assert.Equal(6, provider.ExistingConfigurationVersions.Count);
            // The two layouts are compared as serialized XML text, so element order and attribute
            // values must match exactly.
            Assert.Equal(
                SampleDocuments.Provider().GenerateConfiguration("FMB2:1", "FMB200", new Version(1, 1), new[] { 3 }).ToString(),
                provider.GenerateConfiguration("FMB2:1", "FMB200", new Version(1, 1), new[] { 3 }).ToString());
        }

        [Fact]
        public void AnUnknownResourceThrowsNamingItsSetting()
        {
            var provider = BrandProvider("Brand.Missing.xml");

            // An unknown resource is reported as an ArgumentNullException whose ParamName is the
            // settings property, not the resource name.
            Assert.Equal("CollectionsPath", Assert.Throws<ArgumentNullException>(() => provider.InitializeDocumentsFromAssembly()).ParamName);
        }
    }
}
