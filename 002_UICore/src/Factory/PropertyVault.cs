using System;
using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;
using UI.Core.EventMessenger;
using UI.Core.Factory.DynamicProperties;

namespace UI.Core.Factory
{
    /// <summary>
    /// Holds one property per parameter id, so every control of a parameter shares its value.
    /// </summary>
    public sealed class PropertyVault
    {
        private static readonly Dictionary<string, Type> ValueTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "Byte", typeof(byte) }, { "Short", typeof(short) }, { "UShort", typeof(ushort) }, { "Int", typeof(int) },
            { "UInt", typeof(uint) }, { "Long", typeof(long) }, { "ULong", typeof(ulong) }, { "Double", typeof(double) },
            { "BitMask", typeof(ulong) },
        };

        private readonly Dictionary<int, DynamicPropertyBase> _properties = new Dictionary<int, DynamicPropertyBase>();

        public static PropertyVault Default { get; } = new PropertyVault();

        public DynamicPropertyBase GenerateProperty(UiControl uiControl)
        {
            return GenerateProperty(uiControl.ParameterId, uiControl, uiControl.Default);
        }

        /// <summary>
        /// Returns the parameter's property, made on first use from the control's ParameterType
        /// (other types keep text) and the default value, which is published then.
        /// </summary>
        public DynamicPropertyBase GenerateProperty(int parameterId, UiControl uiControl, object defaultValue)
        {
            DynamicPropertyBase property;
            lock (_properties)
            {
                if (_properties.TryGetValue(parameterId, out property))
                {
                    return property;
                }

                var valueType = uiControl.ParameterType != null && ValueTypes.TryGetValue(uiControl.ParameterType, out var type) ? type : typeof(string);
                _properties[parameterId] = property = new DynamicPropertyBase(parameterId, valueType, defaultValue);
            }

            Messenger.Instance.Publish(parameterId, property.GetValue());
            return property;
        }
    }
}
