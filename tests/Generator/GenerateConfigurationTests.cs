/*
 * Checks GenerateConfiguration on the sample documents. The call takes a hardware version, a
 * device type, a software version, a feature list and, optionally, a spec id. The tests cover
 * inheritance between hardware versions, spec items, elements that depend on features, the limits
 * set by the software and configurator versions, an add nested inside another add, the merging of
 * collections and lists, validation of a regex rule, and a null document path. Layouts are
 * compared through the Guids of their UiControl elements in each view, in document order.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator;
using Configuration.Generator.Exceptions;
using Unity;
using Xunit;

namespace Configurator.Tests.Generator
{
    public class GenerateConfigurationTests
    {
        /// <summary>
        /// Returns null, rather than an empty array, when the layout has no view with this Name, so
        /// a missing view can be told apart from an empty one. SingleOrDefault throws if two views
        /// share a name.
        /// </summary>
        private static string[] Controls(XDocument layout, string view) =>
            layout.Root.Elements("ViewConfiguration").SingleOrDefault(v => (string)v.Attribute("Name") == view)?
                .Elements("UiControl").Select(c => (string)c.Attribute("Guid")).ToArray();

        [Fact]
        public void BuildsTheLayoutThatTheDocumentsRulesGive()
        {
            var layout = SampleDocuments.Provider().GenerateConfiguration("FMB2:1", "FMB200", new Version(1, 1), new[] { 3 });

            // FMB2:1 inherits FMB1:1's LED; it removes the port and the time zone promoted by 1.0.
            Assert.Equal(new[] { "sleep-mode", "device-name", "led" }, Controls(layout, "System"));
            Assert.Equal(new[] { "apn", "server" }, Controls(layout, "GPRS"));
            // Feature 3 is passed here and a Bluetooth view appears; the spec test passes no
            // features and gets no Bluetooth view.
            Assert.Equal(new[] { "bt-mode" }, Controls(layout, "Bluetooth"));
            Assert.Equal(new[] { "phones" }, Controls(layout, "Phonebook"));
            // The first six root elements hold, in this order, the software version, the title,
            // the software version again, the hardware version, the device type and the value 1.
            Assert.Equal(new[] { "1.1", "Extended firmware", "1.1", "FMB2:1", "FMB200", "1" },
                layout.Root.Elements().Take(6).Select(e => e.Value));
        }

        [Fact]
        public void AppliesSpecItemsAndDropsElementsOfMissingFeatures()
        {
            // The feature list is empty, and spec id 2 is passed as the fifth argument.
            var layout = SampleDocuments.Provider().GenerateConfiguration("FMB1:1", "FMB100", new Version(1, 1), new int[0], 2);

            Assert.Equal(new[] { "sleep-mode", "device-name", "time-zone", "led" }, Controls(layout, "System"));
            Assert.Equal(new[] { "apn", "port", "server", "tcp-mode" }, Controls(layout, "GPRS"));
            // With no features, the Bluetooth view is left out altogether rather than kept empty.
            Assert.Null(Controls(layout, "Bluetooth"));
            // Placeholders and XML comments from the documents must not reach the generated
            // layout.
            Assert.Empty(layout.Root.Descendants("Placeholder"));
            Assert.Empty(layout.Root.DescendantNodes().OfType<XComment>());
        }

        [Fact]
        public void WithoutInheritanceOnlyTheGivenHardwaresItemsApply()
        {
            // Compared with the first test, only the System view changes: it lacks the led that
            // FMB2:1 otherwise takes from FMB1:1.
            var layout = SampleDocuments.Provider(inheritance: false).GenerateConfiguration("FMB2:1", "FMB200", new Version(1, 1), new int[0]);

            Assert.Equal(new[] { "sleep-mode", "device-name" }, Controls(layout, "System"));
            Assert.Equal(new[] { "apn", "server" }, Controls(layout, "GPRS"));
        }

        [Fact]
        public void SoftwaresNewerThanAskedOrThanTheConfiguratorAreLeftOut()
        {
            // Asking for software 1.0 and using a 1.0 configurator must give the same layout. Both
            // lack the server control and both keep the 1.0 title.
            var older = SampleDocuments.Provider().GenerateConfiguration("FMB1:2", "FMB110", new Version(1, 0), new int[0]);
            var oldConfigurator = SampleDocuments.Provider(configurator: "1.0").GenerateConfiguration("FMB1:2", "FMB110", new Version(1, 1), new int[0]);

            foreach (var layout in new[] { older, oldConfigurator })
            {
                Assert.Equal(new[] { "apn", "port" }, Controls(layout, "GPRS"));
                Assert.Equal("Base firmware", (string)layout.Root.Element("Title"));
            }
        }

        [Fact]
        public void AnAddIntoAnElementThatAnotherAddInsertsLands()
        {
            // The edit puts into the first Add of the first Software an Item for gprs that holds a
            // Placeholder gprs-extra. It also gives the first Hardware an Add aimed at gprs-extra,
            // with a ping control.
            var provider = SampleDocuments.Provider(document: "BaseExtensions.xml", edit: xml =>
            {
                var software = xml.Root.Element("Software");
                software.Element("Add").Add(new XElement("Item", new XAttribute("Guid", "gprs"), new XElement("Placeholder", new XAttribute("Guid", "gprs-extra"))));
                software.Element("Hardware").Add(new XElement("Add", new XElement("Item", new XAttribute("Guid", "gprs-extra"),
                    new XElement("UiControl", new XAttribute("Guid", "ping"), new XAttribute("ParameterId", "2020"), new XAttribute("Label", "Ping"), new XAttribute("ParameterType", "String")))));
            });

            var layout = provider.GenerateConfiguration("FMB1:2", "FMB110", new Version(1, 0), new int[0]);

            // Ping lands last in the GPRS view, so the second add found the placeholder that the
            // first add had inserted.
            Assert.Equal(new[] { "apn", "port", "ping" }, Controls(layout, "GPRS"));
        }

        [Fact]
        public void MergesCollectionsAndListsIntoTheControlsThatNameThem()
        {
            // ToDictionary throws on a repeated Guid, so this also expects control Guids to be
            // unique across all views.
            var layout = SampleDocuments.Provider().GenerateConfiguration("FMB1:2", "FMB110", new Version(1, 0), new int[0]);
            var controls = layout.Root.Descendants("UiControl").ToDictionary(c => (string)c.Attribute("Guid"));

            Assert.Equal(new[] { "0", "1", "2" }, controls["sleep-mode"].Element("CollectionConfiguration").Elements("Item").Select(i => (string)i.Attribute("Value")));
            Assert.Equal("6000", (string)controls["phones"].Element("ListConfiguration").Attribute("StartId"));
            // A control that names no collection gets no CollectionConfiguration element.
            Assert.Null(controls["apn"].Element("CollectionConfiguration"));
        }

        [Fact]
        public void RefusesRegexValidationOnANonStringParameter()
        {
            // The port control is given a RegexMatch validation. The thrown exception carries the
            // offending element, so the test can read its Guid.
            var provider = SampleDocuments.Provider(document: "Base.xml",
                edit: xml => xml.Descendants("UiControl").First(c => (string)c.Attribute("Guid") == "port").SetAttributeValue("Validate", "RegexMatch"));

            var exception = Assert.Throws<InvalidConfigurationException>(() => provider.GenerateConfiguration("FMB1:2", "FMB110", new Version(1, 0), new int[0]));
            Assert.Equal("port", (string)exception.InvalidElement.Attribute("Guid"));
        }

        [Fact]
        public void ANullDocumentPathThrowsNamingItsSetting()
        {
            // The collections path is null. SampleDocuments.Provider calls InitializeDocuments
            // itself, so this test builds the provider directly to catch the throw.
            var settings = new ConfigurationSettings(SampleDocuments.PathOf("BaseExtensions.xml"), SampleDocuments.PathOf("Base.xml"), null,
                SampleDocuments.PathOf("Hardware.xml"), SampleDocuments.PathOf("Lists.xml"), new Version(1, 1), true);
            var provider = Configuration.Generator.Example.Program.CreateContainer(settings).Resolve<IConfigurationProvider>();

            // As with the assembly loader, the null path is reported by the settings property name
            // CollectionsPath.
            Assert.Equal("CollectionsPath", Assert.Throws<ArgumentNullException>(() => provider.InitializeDocuments()).ParamName);
        }
    }
}
