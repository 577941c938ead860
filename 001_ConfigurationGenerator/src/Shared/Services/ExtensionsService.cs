/*
 * Keeps an in-memory index-to-key map that mirrors licence key strings stored as registry values,
 * and answers whether a spec id has a usable key. The constructor opens or creates the subkey and
 * loads it. Register and RemoveKey write to the registry and then reload the whole map, so Keys
 * reflects the stored values that parse as valid keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Configuration.Generator.Spec;
using log4net;
using Microsoft.Win32;

namespace Configuration.Generator.Shared.Services
{
	/// <summary>
	/// Licence keys are registry values under HKCU\Software\Jalterex\Configurator. The value name is
	/// an integer index and the data is the key string.
	/// </summary>
	public class ExtensionsService : IExtensionsService
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private RegistryKey registryKey;

		public Dictionary<int, Key> Keys { get; private set; }

		public ExtensionsService()
		{
			Keys = new Dictionary<int, Key>();
			try
			{
				// CreateSubKey also opens subkeys that already exist. If any step throws, the
				// error is logged, registryKey stays null and Keys stays empty.
				registryKey = Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Jalterex").CreateSubKey("Configurator");
				Log.Info("Key was created");

				GetKeys();
			}
			catch (Exception ex)
			{
				Log.Error("Failed to create key", ex);
			}
		}

		private void GetKeys()
		{
			Keys.Clear();

			var valueNames = registryKey.GetValueNames();
			foreach (var valueName in valueNames)
			{
				var value = registryKey.GetValue(valueName);
				// Value names that are not integers are skipped, as are strings that do not form a
				// valid key. Names such as "1" and "01" parse to the same index, and Add then
				// throws.
				if (int.TryParse(valueName, out var index))
				{
					var spec = Key.Create(value.ToString());
					if (spec.IsValid)
					{
						Keys.Add(index, spec);
					}
				}
			}
		}

		public bool Register(Key newKey)
		{
			try
			{
				// The new index is one above the highest loaded index: with indexes 1, 2 and 5 the
				// value is written under "6", and with none it is written under "1".
				var maxIndex = 0;
				if (Keys.Count > 0)
				{
					maxIndex = Keys.Max(x => x.Key);
				}

				maxIndex++;

				// A key with the same name (compared ordinally) and the same spec id counts as
				// already registered, and success is reported without writing.
				if (Keys.Any(x => string.Equals(x.Value.Name, newKey.Name, StringComparison.Ordinal) && x.Value.SpecId == newKey.SpecId))
				{
					return true;
				}

				registryKey.SetValue(maxIndex.ToString(CultureInfo.InvariantCulture), newKey.KeyString);
				GetKeys();

				return true;
			}
			catch (Exception ex)
			{
				Log.Error("Failed to register key", ex);
			}

			return false;
		}

		public bool RemoveKey(Key key)
		{
			var indexedKey = Keys.FirstOrDefault(x => string.Equals(x.Value.Name, key.Name, StringComparison.Ordinal) && x.Value.SpecId == key.SpecId);

			// With no match, FirstOrDefault yields a default pair whose Value is null.
			if (indexedKey.Value == null)
			{
				return false;
			}

			try
			{
				registryKey.DeleteValue(indexedKey.Key.ToString(CultureInfo.InvariantCulture));
				GetKeys();

				return true;
			}
			catch (Exception ex)
			{
				Log.Error("Failed to remove key", ex);
			}

			return false;
		}

		public IKey CanUse(int specId)
		{
			// Returns the valid key from a matching entry, or null when no loaded key matches the
			// spec id.
			var indexedKey = Keys.FirstOrDefault(x => x.Value.SpecId == specId);

			if (indexedKey.Value != null && indexedKey.Value.IsValid)
			{
				return indexedKey.Value;
			}

			return null;
		}
	}
}
