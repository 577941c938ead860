/*
 * Registers a key made of 80 seeded random bytes whose HMAC does not match. The key must be stored
 * but never loaded: it is absent from Keys, unlocks spec 42 neither in this service nor in a new
 * one, and cannot be removed. The finally block deletes every matching value from the current
 * user's registry key, so that later runs start clean.
 */
using System;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Spec;
using Microsoft.Win32;
using Xunit;

namespace Configurator.Tests.Generator
{
    public class ExtensionsServiceTests
    {
        [Fact]
        public void AKeyThatFailsTheCheckIsStoredButNeverLoaded()
        {
            var service = new ExtensionsService();
            var bytes = new byte[80];
            new Random(7).NextBytes(bytes);
            var forged = new Key(Convert.ToBase64String(bytes), "Forged", 42, "no valid HMAC");

            try
            {
                Assert.True(service.Register(forged));

                Assert.DoesNotContain(service.Keys.Values, key => key.Name == "Forged");
                Assert.Null(service.CanUse(42));
                // A new service also gives null, so the stored value does not unlock the spec on a
                // later start either.
                Assert.Null(new ExtensionsService().CanUse(42));
                Assert.False(service.RemoveKey(forged));
            }
            finally
            {
                // OpenSubKey is opened writable so that DeleteValue is allowed. Equals compares
                // each stored object with the key string, so values of other types are skipped.
                using (var registry = Registry.CurrentUser.OpenSubKey(@"Software\Jalterex\Configurator", true))
                {
                    foreach (var name in registry.GetValueNames())
                    {
                        if (Equals(registry.GetValue(name), forged.KeyString))
                        {
                            registry.DeleteValue(name);
                        }
                    }
                }
            }
        }
    }
}
