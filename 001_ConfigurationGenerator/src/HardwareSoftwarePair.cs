/*
 * Couples a hardware version string with a software entry, as used by the inheritance hierarchy
 * parsing.
 */
using Configuration.Generator.Models;

namespace Configuration.Generator
{
    public class HardwareSoftwarePair
    {
        public string HardwareVersion { get; set; }
        public ISoftware Software { get; set; }

        public HardwareSoftwarePair(string hardware, ISoftware software)
        {
            HardwareVersion = hardware;
            Software = software;
        }

        public override string ToString()
        {
            // Formats as {"1.0.1", "software text"}, using the software's own ToString for the
            // second value.
            return "{\"" + this.HardwareVersion + "\", " + "\"" + this.Software +"\"}";
        }
    }
}
