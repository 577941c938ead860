using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Factories;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Models;

namespace Configuration.Generator
{
    public class ConfigurationParser : IConfigurationParser
    {
        private readonly IHardwareVersionInterpreter _hardwareVersionInterpreter;
        private readonly IXElementParser _xElementParser;

        public ConfigurationParser(IHardwareVersionInterpreter hardwareVersionInterpreter, IXElementParser xElementParser)
        {
            _hardwareVersionInterpreter = hardwareVersionInterpreter;
            _xElementParser = xElementParser;
        }

        /// <summary>
        /// Follows Extends from the subject hardware through every software's hardware entries.
        /// For each software in order, yields the hierarchy's versions with the extended ones
        /// first, so the subject's own items come last. A version already seen is not followed
        /// again.
        /// </summary>
        public IEnumerable<HardwareSoftwarePair> ParseHardwareInheritanceHierarchy(IEnumerable<Software> softwares, string subjectHardwareVersion)
        {
            var softwareList = softwares.ToList();
            var hierarchy = new List<string>();
            var pending = new Queue<string>();
            pending.Enqueue(subjectHardwareVersion);

            while (pending.Count > 0)
            {
                var version = pending.Dequeue();
                if (hierarchy.Contains(version))
                {
                    continue;
                }

                hierarchy.Insert(0, version);
                foreach (var software in softwareList)
                {
                    if (software.TryGetHardware(version, out var hardware) && hardware.HasExtends)
                    {
                        foreach (var extendedVersion in _hardwareVersionInterpreter.ParseHardwareVersions(hardware.Extends))
                        {
                            pending.Enqueue(extendedVersion);
                        }
                    }
                }
            }

            return softwareList.SelectMany(software => hierarchy.Select(version => new HardwareSoftwarePair(version, software))).ToList();
        }

        /// <summary>
        /// The hardware versions that a Hardware element's Version pattern stands for.
        /// </summary>
        public string[] ParseHardwareOptions(XElement element)
        {
            return _hardwareVersionInterpreter.ParseHardwareVersions(_xElementParser.ParseAttributeStrict(element, "Version")).ToArray();
        }
    }
}
