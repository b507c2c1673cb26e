/*
 * Extends IList<T> with sort bracketing, an Items list and a lookup of an item's property by name.
 */
using System.Collections.Generic;

namespace C1.LiveLinq
{
    internal interface IDataBindableList<T> : IList<T>
    {
        void BeginSort();
        void EndSort();
        IList<T> Items { get; }
        object GetPropertyValue(T item, string propertyName);
    }
}
