/*
 * Describes one selectable configuration variant: software, hardware and minimum configurator
 * versions as strings, device type, title and an optional key tying it to a spec.
 */
using System;
using Configuration.Generator.Spec;

namespace Configuration.Generator
{
    public sealed class ExistingConfigurationVersion
    {
        public ExistingConfigurationVersion()
        {
            // Each instance gets a new random Guid, which ConfigurationProvider uses to look
            // variants up; the setter allows replacing it.
            Identity = Guid.NewGuid();
        }

        public Guid Identity { get; set; }
        public string MinimumConfiguratorVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareVersion { get; set; }

        public string FmType { get; set; }

        /// <summary>
        /// Specifies available extension that can be used by this version.
        /// </summary>
        public IKey Key { get; set; }

        public string Title { get; set; }
    }
}
