using System;
using Jalterex.WPF.Base;
using UI.Core.EventMessenger;
using UI.Core.Helpers.Types;

namespace UI.Core.Factory.DynamicProperties
{
    /// <summary>
    /// The value of one device parameter. Every change is published to the messenger under the
    /// parameter id, so that the controls depending on it follow.
    /// </summary>
    public class DynamicPropertyBase : Model
    {
        private object _value;
        private bool _isChanged;

        public DynamicPropertyBase(int id, Type valueType, object defaultValue)
        {
            Id = id;
            ValueType = valueType;
            Default = TypeConverter.Convert(valueType, defaultValue);
            _value = Default;
        }

        public int Id { get; }

        public Type ValueType { get; }

        public object Default { get; }

        public object Value
        {
            get => _value;
            set => CommitValue(value);
        }

        /// <summary>
        /// True after a value is committed by the user, until a value is read from the device.
        /// </summary>
        public bool IsChanged
        {
            get => _isChanged;
            private set => SetProperty(ref _isChanged, value);
        }

        public void CommitValue(object value)
        {
            SetValue(value);
            IsChanged = true;
        }

        /// <summary>
        /// Takes a value read from the device.
        /// </summary>
        public void UpdateValue(object value)
        {
            SetValue(value);
            IsChanged = false;
        }

        public object GetValue() => _value;

        public void ResetToDefault() => CommitValue(Default);

        private void SetValue(object value)
        {
            var converted = TypeConverter.Convert(ValueType, value);
            if (SetProperty(ref _value, converted, nameof(Value)))
            {
                Messenger.Instance.Publish(Id, converted);
            }
        }
    }
}
