using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Configuration.Generator.Extensions;
using Configuration.Generator.Models;
using log4net;

namespace Configuration.Generator
{
    /// <summary>
    /// Add and remove items name their target by its Guid attribute. An add item's child elements
    /// go right after a Placeholder target, or at the end of any other target.
    /// </summary>
    public class ConfigurationCompiler : IConfigurationCompiler
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string GuidAttribute = "Guid";
        private const string PlaceholderElement = "Placeholder";

        private readonly IConfigurationFormatter _configurationFormatter;

        public ConfigurationCompiler(IConfigurationFormatter configurationFormatter)
        {
            _configurationFormatter = configurationFormatter;
        }

        /// <summary>
        /// Keeps the softwares not newer than softwareVersion that this configurator supports,
        /// oldest first, so the last one is the newest.
        /// </summary>
        public ICollection<Software> FilterValidSoftwares(ICollection<Software> softwares, Version softwareVersion, Version configuratorVersion)
        {
            var highestSoftware = softwareVersion.ZeroOutUndefinedNumbers();
            var configurator = configuratorVersion.ZeroOutUndefinedNumbers();
            return softwares
                .Where(software => software.Version.ZeroOutUndefinedNumbers() <= highestSoftware
                                   && software.MinimumConfigurator.ZeroOutUndefinedNumbers() <= configurator)
                .OrderBy(software => software.Version.ZeroOutUndefinedNumbers())
                .ToList();
        }

        /// <summary>
        /// Per software: its own items, then those of its hardware entry for hardwareVersion, then
        /// those of that hardware's spec.
        /// </summary>
        public (ICollection<XElement> addElements, ICollection<XElement> removeElements) CollectAddRemoveItems(IEnumerable<Software> softwares, string hardwareVersion, int specId)
        {
            var addElements = new List<XElement>();
            var removeElements = new List<XElement>();
            foreach (var software in softwares)
            {
                CollectItems(software, addElements, removeElements);
                CollectHardwareItems(software, hardwareVersion, specId, addElements, removeElements);
            }

            return (addElements, removeElements);
        }

        /// <summary>
        /// As the other form, for every hardware of the inheritance hierarchy: a software's own
        /// items are taken once, at its first pair.
        /// </summary>
        public (ICollection<XElement> addElements, ICollection<XElement> removeElements) CollectAddRemoveItems(IEnumerable<HardwareSoftwarePair> hardwareSoftwarePairs, int specId)
        {
            var addElements = new List<XElement>();
            var removeElements = new List<XElement>();
            var collectedSoftwares = new List<ISoftware>();
            foreach (var pair in hardwareSoftwarePairs)
            {
                if (!collectedSoftwares.Contains(pair.Software))
                {
                    collectedSoftwares.Add(pair.Software);
                    CollectItems(pair.Software, addElements, removeElements);
                }

                CollectHardwareItems(pair.Software, pair.HardwareVersion, specId, addElements, removeElements);
            }

            return (addElements, removeElements);
        }

        private static void CollectItems(ISoftware software, List<XElement> addElements, List<XElement> removeElements)
        {
            addElements.AddRange(software.AddItems);
            removeElements.AddRange(software.RemoveItems);
        }

        private static void CollectHardwareItems(ISoftware software, string hardwareVersion, int specId, List<XElement> addElements, List<XElement> removeElements)
        {
            if (!software.TryGetHardware(hardwareVersion, out var hardware))
            {
                return;
            }

            addElements.AddRange(hardware.AddItems);
            removeElements.AddRange(hardware.RemoveItems);
            if (hardware.TryGetSpec(specId, out var spec))
            {
                addElements.AddRange(spec.AddItems);
                removeElements.AddRange(spec.RemoveItems);
            }
        }

        /// <summary>
        /// Drops items equal to an earlier one. With reverseAddOrder the rest are applied last
        /// first: each goes right after its placeholder, so they end up in their listed order.
        /// </summary>
        public ICollection<XElement> SimplifyAddItems(ICollection<XElement> addItems, bool reverseAddOrder)
        {
            var simplified = new List<XElement>();
            foreach (var item in addItems)
            {
                if (!simplified.Any(added => XNode.DeepEquals(added, item)))
                {
                    simplified.Add(item);
                }
            }

            if (reverseAddOrder)
            {
                simplified.Reverse();
            }

            return simplified;
        }

        /// <summary>
        /// Inserts copies of each item's children at its target, found first among guidElements,
        /// then among elements promoted by earlier items. An item whose target is not there yet is
        /// applied after the others, again while any such item finds its target. Returns the promoted
        /// elements: the inserted elements, and their descendants, that carry a Guid of their own.
        /// </summary>
        public ICollection<XElement> AddElements(ICollection<XElement> guidElements, ICollection<XElement> addElements)
        {
            var promotedElements = new List<XElement>();
            var pendingItems = addElements.ToList();
            int pendingCount;
            do
            {
                pendingCount = pendingItems.Count;
                pendingItems = pendingItems.Where(item => !TryAddElements(guidElements, promotedElements, item)).ToList();
            }
            while (pendingItems.Count > 0 && pendingItems.Count < pendingCount);

            pendingItems.ForEach(item => Log.Warn($"Add item target '{(string)item.Attribute(GuidAttribute)}' was not found."));
            return promotedElements;
        }

        private static bool TryAddElements(ICollection<XElement> guidElements, List<XElement> promotedElements, XElement item)
        {
            var guid = (string)item.Attribute(GuidAttribute);
            var target = guidElements.Concat(promotedElements).FirstOrDefault(element => (string)element.Attribute(GuidAttribute) == guid);
            if (target == null)
            {
                return false;
            }

            var children = item.Elements().Select(child => new XElement(child)).ToList();
            if (target.Name.LocalName == PlaceholderElement)
            {
                target.AddAfterSelf(children);
            }
            else
            {
                target.Add(children);
            }

            promotedElements.AddRange(children.SelectMany(child => child.DescendantsAndSelf()).Where(element => element.Attribute(GuidAttribute) != null));
            return true;
        }

        /// <summary>
        /// Removes every element whose Guid a remove item names.
        /// </summary>
        public void RemoveElements(ICollection<XElement> guidElements, ICollection<XElement> removeElements)
        {
            var guids = new HashSet<string>(removeElements.Select(item => (string)item.Attribute(GuidAttribute)));
            foreach (var element in guidElements.Where(element => guids.Contains((string)element.Attribute(GuidAttribute)) && element.Parent != null).ToList())
            {
                element.Remove();
            }
        }

        /// <summary>
        /// A control naming a collection gets a copy of that CollectionConfiguration, and one naming
        /// a list a copy of that ListConfiguration.
        /// </summary>
        public void AddCollectionsAndLists(XElement baseRoot, XElement collectionsRoot, XElement listsRoot)
        {
            MergeByName(baseRoot, collectionsRoot, "CollectionConfiguration", "Collection");
            MergeByName(baseRoot, listsRoot, "ListConfiguration", "List");
        }

        private void MergeByName(XElement baseRoot, XElement sourceRoot, string sourceElementName, string referenceAttribute)
        {
            var sources = _configurationFormatter.ParseChildrenToDictionary(sourceRoot, sourceElementName, "Name");
            foreach (var referencingElements in _configurationFormatter.ParseDescendantNodes(baseRoot, referenceAttribute).Values)
            {
                _configurationFormatter.MatchAndAddElements(referencingElements, sources, referenceAttribute);
            }
        }

        public void RemovePlaceholdersAndComments(XElement baseRoot)
        {
            baseRoot.DescendantNodes().OfType<XComment>().ToList().ForEach(comment => comment.Remove());
            baseRoot.Descendants(PlaceholderElement).ToList().ForEach(placeholder => placeholder.Remove());
        }

        /// <summary>
        /// An element with a Feature attribute stays only when that feature id is in the set.
        /// </summary>
        public void RemoveElementsIfFeaturesDoNotMatch(XElement baseRoot, ICollection<int> features)
        {
            baseRoot.Descendants()
                .Where(element => element.Attribute("Feature") != null && !features.Contains((int)element.Attribute("Feature")))
                .ToList()
                .ForEach(element => element.Remove());
        }

        /// <summary>
        /// Writes the header as the first children of the root.
        /// </summary>
        public void AddHeaderElements(XElement baseRoot, string softwareVersion, string title, string minimumConfiguratorVersion, string hardwareVersion, string fmType, int specId)
        {
            baseRoot.AddFirst(
                new XElement("SoftwareVersion", softwareVersion),
                new XElement("Title", title),
                new XElement("MinimumConfigurator", minimumConfiguratorVersion),
                new XElement("HardwareVersion", hardwareVersion),
                new XElement("FmType", fmType),
                new XElement("SpecId", specId));
        }
    }
}
