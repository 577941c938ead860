/*
 * Normalizes Version values so that they can be compared.
 */
using System;
using System.Linq;

namespace Configuration.Generator.Extensions
{
    public static class VersionExtensions
    {
        /// <summary>
        /// Transforms version undefined numbers "-1" to "0". Works on all "-1" as "0";
        /// </summary>
        public static Version ZeroOutUndefinedNumbers(this Version version)
        {
            var versions = new[] { version.Major, version.Minor, version.Build, version.Revision };
            for (int i = 0; i < versions.Length; i++)
            {
                if (versions[i] == -1)
                {
                    versions[i] = 0;
                }
            }

            return Version.Parse(string.Join(".", versions));
        }
    }
}
