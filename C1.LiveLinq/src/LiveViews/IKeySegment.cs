/*
 * One key part over T: a selector lambda, key extraction and matching, and calls that enforce the
 * presence of an index or subindex.
 */
using System;
using System.Linq.Expressions;
using C1.LiveLinq.Indexing;

namespace C1.LiveLinq.LiveViews
{
    internal interface IKeySegment<T>
    {
        LambdaExpression Selector { get; }
        object SelectKey(T item);
        bool KeyEquals(T item, object key);

        Subindex<T> EnforceSubindexPresence(SubindexCollection<T> definition);
        Index<T> EnforceIndexPresence(IndexCollection<T> definition);
    }
}
