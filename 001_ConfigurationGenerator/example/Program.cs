using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Factories;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Mappers;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Validation;
using Unity;

namespace Configuration.Generator.Example
{
    /// <summary>
    /// Loads the five documents, lists the configuration variations, answers a supported-version
    /// query and prints a generated layout.
    /// </summary>
    public static class Program
    {
        private const string Usage =
            "Usage: Configuration.Generator.Example.exe [--brand] [--documents BASE EXTENSIONS COLLECTIONS LISTS HARDWARE]\n" +
            "       [--configurator VERSION] [--no-inheritance]\n" +
            "       [--device CONFIGURATION_VERSION HARDWARE_VERSION SPEC_ID]\n" +
            "       [--generate HARDWARE_VERSION FM_TYPE SOFTWARE_VERSION FEATURES SPEC_ID]\n" +
            "Documents are file paths, or resource names of the Brand assembly with --brand; they default to the\n" +
            "sample documents. FEATURES is a comma-separated list of feature ids, or - for none.";

        /// <summary>
        /// The collaborators that the provider's injection constructor takes, as the host registers them.
        /// </summary>
        public static IUnityContainer CreateContainer(IConfigurationSettings settings)
        {
            // ExtensionsService is the one singleton here, so the IExtensionsService resolved in
            // Run is the same instance the provider receives. Every other type is built anew for
            // each resolve.
            return new UnityContainer()
                .RegisterInstance(settings)
                .RegisterSingleton<IExtensionsService, ExtensionsService>()
                .RegisterType<IXElementParser, XElementParser>()
                .RegisterType<IHardwareVersionInterpreter, HardwareVersionInterpreter>()
                .RegisterType<ISpecFactory, SpecFactory>()
                .RegisterType<IHardwareFactory, HardwareFactory>()
                .RegisterType<ISoftwareFactory, SoftwareFactory>()
                .RegisterType<IBaseExtensionFactory, BaseExtensionFactory>()
                .RegisterType<IConfigurationFormatter, ConfigurationFormatter>()
                .RegisterType<IConfigurationCompiler, ConfigurationCompiler>()
                .RegisterType<IConfigurationParser, ConfigurationParser>()
                .RegisterType<IConfigurationValidation, ConfigurationValidation>()
                .RegisterType<IHardwareConfigurationProvider, HardwareConfigurationProvider>()
                .RegisterType<IConfigurationFilter, ConfigurationFilter>()
                .RegisterType<IConfigurationMapper, ConfigurationMapper>()
                .RegisterType<IConfigurationVariationGenerator, ConfigurationVariationGenerator>()
                .RegisterType<IConfigurationProvider, ConfigurationProvider>();
        }

        /// <summary>
        /// Exit codes: 2 for a bad command line, 1 when documents fail to load or the layout is
        /// invalid, 0 otherwise. Any other exception leaves Main uncaught.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                return Run(new Queue<string>(args));
            }
            catch (ArgumentException exception)
            {
                Console.Error.WriteLine(exception.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }
        }

        /// <summary>
        /// Options may come in any order, and a repeated option keeps its last values. The defaults
        /// are computed after the loop, so --brand applies wherever it stands.
        /// </summary>
        private static int Run(Queue<string> args)
        {
            var fromBrand = false;
            var inheritance = true;
            // Configurator version used when --configurator is not given.
            var configurator = new Version(1, 1);
            string[] documents = null;
            string[] device = null;
            string[] generate = null;
            while (args.Count > 0)
            {
                var option = args.Dequeue();
                switch (option)
                {
                    case "--brand": fromBrand = true; break;
                    case "--no-inheritance": inheritance = false; break;
                    case "--configurator": configurator = ParseVersion(Take(args, option, 1)[0]); break;
                    case "--documents": documents = Take(args, option, 5); break;
                    case "--device": device = Take(args, option, 3); break;
                    case "--generate": generate = Take(args, option, 5); break;
                    default: throw new ArgumentException($"Unknown option '{option}'.");
                }
            }

            // Same order as the --documents values: BASE EXTENSIONS COLLECTIONS LISTS HARDWARE.
            var names = new[] { "Base.xml", "BaseExtensions.xml", "Collections.xml", "Lists.xml", "Hardware.xml" };
            // With --brand the names become "Brand." resource names. Otherwise they are files in a
            // data folder beside the executable.
            documents = documents ?? names.Select(name => fromBrand ? "Brand." + name : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name)).ToArray();
            // The indexes reorder the array: extensions, base, collections, hardware, lists. Keep
            // them in step with the names above.
            var settings = new ConfigurationSettings(documents[1], documents[0], documents[2], documents[4], documents[3], configurator, inheritance);
            var container = CreateContainer(settings);
            var provider = container.Resolve<IConfigurationProvider>();

            try
            {
                if (fromBrand)
                {
                    provider.InitializeDocumentsFromAssembly();
                }
                else
                {
                    provider.InitializeDocuments();
                }
            }
            catch (Exception exception) when (exception is IOException || exception is System.Xml.XmlException)
            {
                Console.Error.WriteLine("Failed to load the documents: " + exception.Message);
                return 1;
            }

            provider.InitializeExistingConfigurations(denormalizeHardwares: true);
            Console.WriteLine($"Configuration variations ({provider.ExistingConfigurationVersions.Count}):");
            foreach (var version in provider.ExistingConfigurationVersions)
            {
                // A variation without a key has no spec, so nothing is printed for it.
                var spec = version.Key == null ? string.Empty : $" spec {version.Key.SpecId}";
                Console.WriteLine($"  software {version.SoftwareVersion}  hardware {version.HardwareVersion}  FM type {version.FmType}  \"{version.Title}\"{spec}");
            }

            if (device != null)
            {
                var supported = provider.GetSupportedConfigurationVersion(device[0], device[1], ParseInt(device[2]));
                Console.WriteLine(supported.IsSuccess
                    ? $"Supported configuration: software {supported.Value.SoftwareVersion} for hardware {supported.Value.HardwareVersion}"
                    : "No supported configuration: " + supported.Error);
            }

            if (generate != null)
            {
                var specId = ParseInt(generate[4]);
                // A spec layout is generated only when a registered key unlocks the spec, as it is listed.
                if (specId > 1 && container.Resolve<IExtensionsService>().CanUse(specId) == null)
                {
                    Console.WriteLine($"Spec {specId} is not unlocked by any registered key.");
                }
                else
                {
                    // An empty item, as in "1,,2", is not a number and ends the run with exit code
                    // 2.
                    var features = generate[3] == "-" ? new int[0] : generate[3].Split(',').Select(ParseInt).ToArray();
                    try
                    {
                        Console.WriteLine(provider.GenerateConfiguration(generate[0], generate[1], ParseVersion(generate[2]), features, specId));
                    }
                    catch (InvalidConfigurationException exception)
                    {
                        Console.Error.WriteLine("The layout is not valid: " + exception.Message);
                        return 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Values are taken blindly, so "--device 1 2 --brand" takes "--brand" as SPEC_ID. Too few
        /// values throw before any is dequeued.
        /// </summary>
        private static string[] Take(Queue<string> args, string option, int count)
        {
            if (args.Count < count)
            {
                throw new ArgumentException($"Option '{option}' needs {count} value(s).");
            }

            return Enumerable.Range(0, count).Select(_ => args.Dequeue()).ToArray();
        }

        /// <summary>
        /// Version.TryParse needs at least major.minor, so "2" is rejected while "2.0" passes.
        /// </summary>
        private static Version ParseVersion(string text) =>
            Version.TryParse(text, out var version) ? version : throw new ArgumentException($"'{text}' is not a version.");

        /// <summary>
        /// Parses with the current culture.
        /// </summary>
        private static int ParseInt(string text) =>
            int.TryParse(text, out var number) ? number : throw new ArgumentException($"'{text}' is not a number.");
    }
}
