/*
 * Expands a hardware version pattern into a flat list of individual version strings. Every regex
 * match found anywhere in the pattern is used, and text between or around matches is ignored. For
 * example, "AB1:4 CD2:[1-3]" gives AB1:4, CD2:1, CD2:2 and CD2:3. A pattern with no match at all,
 * or a range whose lower bound is above its upper bound, throws InvalidConfigurationException.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Interpreters
{
    public class HardwareVersionInterpreter : IHardwareVersionInterpreter
    {
        /// <summary>
        /// A name is upper-case letters followed by digits, then a colon, then either one number or
        /// a bracketed "[from-to]" range.
        /// </summary>
        private static readonly Regex VersionMatchRegex = new Regex(
            @"(?<name>[A-Z]+\d+):(?<range>(?<single>\d+)|(?<multi>\[(?<from>\d+)-(?<to>\d+)\]))",
            RegexOptions.Compiled);

        public IEnumerable<string> ParseHardwareVersions(string pattern)
        {
            var versionMatches = VersionMatchRegex.Matches(pattern);
            if (versionMatches.Count == 0)
            {
                throw new InvalidConfigurationException($"Hardware version pattern '{pattern}' is not valid.");
            }

            var versions = new List<string>();
            foreach (Match versionMatch in versionMatches)
            {
                // A single number is kept as the matched text, so "AB1:07" stays "AB1:07".
                if (versionMatch.Groups["single"].Success)
                {
                    // Single hardware version
                    versions.Add(versionMatch.Value);
                }
                else if (versionMatch.Groups["multi"].Success)
                {
                    // Multiple hardware versions in range 
                    var fromVersion = int.Parse(versionMatch.Groups["from"].Value);
                    // int.Parse throws OverflowException for digit runs beyond Int32.
                    var toVersion = int.Parse(versionMatch.Groups["to"].Value);
                    if (fromVersion > toVersion)
                    {
                        throw new InvalidConfigurationException(
                            $"Hardware version pattern '{pattern}' is not valid. Specified from version ({fromVersion}) is higher than to version ({toVersion}).");
                    }

                    // Range values are rebuilt from parsed ints, so "AB1:[07-08]" yields "AB1:7"
                    // and "AB1:8". Equal bounds yield one entry.
                    for (var i = fromVersion; i <= toVersion; i++)
                    {
                        versions.Add(versionMatch.Groups["name"] + ":" + i);
                    }
                }
                else
                {
                    // This should never happen because Regex should have covered this case
                    throw new InvalidConfigurationException($"Hardware version pattern '{pattern}' is not valid.");
                }
            }

            return versions;
        }
    }
}
