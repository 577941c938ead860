/*
 * Builds the provider as the example program's container joins it, on the five sample files in the
 * data folder under the base directory. One document can be swapped for an edited copy saved to
 * the temp folder. InitializeDocuments is called before the provider is returned, so callers start
 * with the documents loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator;
using Configuration.Generator.Example;
using Unity;

namespace Configurator.Tests.Generator
{
    /// <summary>
    /// The provider as the example joins it, on the sample documents or on edited copies of them.
    /// </summary>
    internal static class SampleDocuments
    {
        public static readonly string[] Names = { "Base.xml", "BaseExtensions.xml", "Collections.xml", "Lists.xml", "Hardware.xml" };

        public static string PathOf(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

        public static IConfigurationProvider Provider(bool inheritance = true, string configurator = "1.1", string document = null, Action<XDocument> edit = null)
        {
            var paths = Names.Select(PathOf).ToArray();
            if (document != null)
            {
                // The document must be one of Names, and edit is then required.
                var index = Array.IndexOf(Names, document);
                var xml = XDocument.Load(paths[index]);
                edit(xml);
                // A new Guid file name keeps copies from different tests or runs apart.
                paths[index] = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                xml.Save(paths[index]);
            }

            // The order of Names differs from the constructor's order: base extensions, base,
            // collections, hardware, lists.
            var settings = new ConfigurationSettings(paths[1], paths[0], paths[2], paths[4], paths[3], Version.Parse(configurator), inheritance);
            var provider = Program.CreateContainer(settings).Resolve<IConfigurationProvider>();
            provider.InitializeDocuments();
            return provider;
        }
    }
}
