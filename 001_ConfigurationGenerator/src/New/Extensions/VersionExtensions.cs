using System;

namespace Configuration.Generator.New.Extensions
{
    public static class VersionExtensions
    {
        public static Version ZeroOutUndefinedNumbers(this Version version)
        {
            var parts = new[] { version.Major, version.Minor, version.Build, version.Revision };
            for (var i = 0; i < parts.Length; ++i)
            {
                if (parts[i] == -1) parts[i] = 0;
            }

            return Version.Parse(string.Join(".", parts));
        }
    }
}
