using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Data;

namespace UI.Core.EventMessenger
{
    /// <summary>
    /// Hands each parameter value that is published to every control subscribed to that parameter
    /// id, through the subscription's converter, into the subscribed property.
    /// </summary>
    public sealed class Messenger
    {
        private readonly object _lock = new object();
        private readonly Dictionary<int, List<Action<object>>> _subscriptions = new Dictionary<int, List<Action<object>>>();
        private readonly Dictionary<int, object> _lastValues = new Dictionary<int, object>();

        public static Messenger Instance { get; } = new Messenger();

        /// <summary>
        /// A subscription gets the last value published for the id at once. A null control is not
        /// subscribed. A collection property keeps its instance: its items are replaced one by
        /// one, so its own change handlers see each removal and addition.
        /// </summary>
        public void Subscribe<TControl, TProperty>(TControl control, Expression<Func<TControl, TProperty>> property, int parameterId,
            IValueConverter converter = null, object converterParameter = null)
            where TControl : class
        {
            if (control == null)
            {
                return;
            }

            var propertyInfo = (PropertyInfo)((MemberExpression)property.Body).Member;
            Action<object> deliver = value =>
            {
                var converted = converter == null ? value : converter.Convert(value, typeof(TProperty), converterParameter, CultureInfo.InvariantCulture);
                if (propertyInfo.GetValue(control) is IList target && converted is IEnumerable items && !(converted is string))
                {
                    var newItems = items.Cast<object>().ToList();
                    while (target.Count > 0)
                    {
                        target.RemoveAt(target.Count - 1);
                    }

                    newItems.ForEach(item => target.Add(item));
                }
                else if (converted is TProperty)
                {
                    propertyInfo.SetValue(control, converted);
                }
            };

            object lastValue;
            bool hasLastValue;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(parameterId, out var deliveries))
                {
                    _subscriptions[parameterId] = deliveries = new List<Action<object>>();
                }

                deliveries.Add(deliver);
                hasLastValue = _lastValues.TryGetValue(parameterId, out lastValue);
            }

            if (hasLastValue)
            {
                deliver(lastValue);
            }
        }

        /// <summary>
        /// Called by a property whenever its value changes.
        /// </summary>
        public void Publish(int parameterId, object value)
        {
            List<Action<object>> deliveries;
            lock (_lock)
            {
                _lastValues[parameterId] = value;
                deliveries = _subscriptions.TryGetValue(parameterId, out var subscribed) ? subscribed.ToList() : new List<Action<object>>();
            }

            deliveries.ForEach(deliver => deliver(value));
        }
    }
}
