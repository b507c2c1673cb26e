/*
 * Declares contracts for mapping items to int ids, gated by CanBeUsed, and for creating objects.
 */
using C1.LiveLinq.Indexing;

namespace C1.LiveLinq.Indexing
{
    internal interface IItemIdProvider<in T>
    {
        int GetItemId(T item);
        bool CanBeUsed { get; }
    }
}

namespace C1.LiveLinq
{
    internal interface IItemFactory
    {
        object Create();
    }
}
