using Jalterex.WPF.Base;

namespace UI.Core.Factory.DynamicProperties
{
    /// <summary>
    /// One choice of a collection control: its text and the value it stands for.
    /// </summary>
    public class SelectableDynamicPropertyBase<T> : Model
    {
        public SelectableDynamicPropertyBase(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// Id of the parameter that the choice sets.
        /// </summary>
        public string Key { get; set; }

        public string CollectionName { get; set; }

        public T Value { get; set; }
    }
}
