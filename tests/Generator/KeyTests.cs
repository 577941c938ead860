/*
 * Key.Create must reject both text that is not base64 and 80 random bytes with a mismatched HMAC.
 * Either way IsValid is false and SpecId is -1; the malformed text also leaves KeyString null.
 */
using System;
using Configuration.Generator.Spec;
using Xunit;

namespace Configurator.Tests
{
    public class KeyTests
    {
        [Fact]
        public void RejectsAMalformedKey()
        {
            var key = Key.Create("not a base64 key");

            Assert.False(key.IsValid);
            Assert.Equal(-1, key.SpecId);
            Assert.Null(key.KeyString);
        }

        [Fact]
        public void RejectsAKeyWhoseHmacDoesNotMatch()
        {
            var bytes = new byte[80];
            new Random(1).NextBytes(bytes);

            var key = Key.Create(Convert.ToBase64String(bytes));

            Assert.False(key.IsValid);
            Assert.Equal(-1, key.SpecId);
        }
    }
}
