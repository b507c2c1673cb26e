/*
 * Extends the public index scanners with join and group-join operations keyed by TKey. Each
 * operation returns its results as an IOrderedSequence.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using C1.LiveLinq.Expressions;
using C1.LiveLinq.LiveViews;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.LiveViews.Transformation;
using C1.LiveLinq.Indexing;
using C1.LiveLinq.Indexing.Search.GroupJoin;
using C1.LiveLinq.Indexing.Search.Join;
using C1.LiveLinq.Indexing.Search.Projection;

using C1.LiveLinq.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using C1.LiveLinq.Optimization.PhysicalOperators;
using C1.LiveLinq.Optimization.LogicalOperators;

namespace C1.LiveLinq.Indexing.Search
{
    internal interface IInternalIndexScanner<T, TKey> : IIndexScanner<T, TKey>, IIndexScanner<T>
    {
        /// <summary>
        /// Joins against a plain sequence whose keys come from keySelector, not against another
        /// scanner.
        /// </summary>
        IOrderedSequence<TResult> Join<T2, TResult>(IEnumerable<T2> source, Function<T2, TKey> keySelector, JoinOptions<T, T2, TResult> options);
        /// <summary>
        /// Both sides are scanners over the same key type, so no key selector is needed.
        /// </summary>
        IOrderedSequence<TResult> Join<T2, TResult>(IIndexScanner<T2, TKey> source, JoinOptions<T, T2, TResult> options);
        /// <summary>
        /// Each of this scanner's items is paired with the matching T2 items as a group.
        /// </summary>
        IOrderedSequence<TResult> GroupJoin<T2, TResult>(IIndexScanner<T2, TKey> source, JoinOptions<T, IEnumerable<T2>, TResult> options);
        /// <summary>
        /// Unlike the overload below, the grouped side here is this scanner's items
        /// (IEnumerable&lt;T&gt;), matched to each T2 from the sequence.
        /// </summary>
        IOrderedSequence<TResult> GroupJoin<T2, TResult>(IEnumerable<T2> source, Function<T2, TKey> keySelector, JoinOptions<IEnumerable<T>, T2, TResult> options);
        IOrderedSequence<TResult> GroupJoin<T2, TResult>(IEnumerable<T2> source, Function<T2, TKey> keySelector, JoinOptions<T, IEnumerable<T2>, TResult> options);
    }
}
