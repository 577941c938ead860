/*
 * Expects Split to cut 1 to 10 by 3 into three full chunks in order, with the leftover 10 alone in
 * a last chunk.
 */
using System.Linq;
using Configuration.Generator.Extensions;
using Xunit;

namespace Configurator.Tests.Generator
{
    public class CollectionExtensionsTests
    {
        [Fact]
        public void SplitKeepsTheRemainderInALastShorterChunk()
        {
            var chunks = Enumerable.Range(1, 10).Split(3);

            Assert.Equal(new[] { "1,2,3", "4,5,6", "7,8,9", "10" }, chunks.Select(chunk => string.Join(",", chunk)));
        }
    }
}
