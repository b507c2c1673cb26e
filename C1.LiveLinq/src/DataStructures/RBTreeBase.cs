/*
 * A keyed red-black tree supporting top-down removal, range queries and merge joins. The range
 * queries (between, less than, greater than) each come in unordered, ascending and descending
 * order. The merge joins pair this tree's nodes with another tree's nodes or with the items of a
 * key-sorted sequence. Every query and join is a lazy iterator, so Root, Comparer and the nodes
 * are read only while the caller enumerates. Ordered walks go through a TreeNavigator and
 * unordered walks use explicit stacks. Root and Count are public fields, so every member sees the
 * same state, and all key ordering goes through the one Comparer fixed at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using C1.LiveLinq.Comparers;
using C1.LiveLinq.Expressions;

namespace C1.LiveLinq.DataStructures
{
    /// <summary>
    /// Abstract keyed red-black tree. Implementing RBTreeUtils&lt;TKey&gt;.ITree lets the
    /// RBTreeUtils enumeration helpers used by Nodes(Order) reach Root through the interface.
    /// </summary>
    internal abstract class RBTreeBase<TKey> : RBTreeUtils<TKey>.ITree
    {
        /// <summary>
        /// Null means the tree is empty, and every query and join tests it before walking. RemoveIf
        /// reassigns it from its sentinel and recolors it black.
        /// </summary>
        public RBNodeBase<TKey> Root;
        /// <summary>
        /// Changed here only by RemoveIf, which decrements it on an accepted removal, and by Clear,
        /// which sets it to zero.
        /// </summary>
        public int Count;

        /// <summary>
        /// Explicit interface implementation that hands the RBTreeUtils helpers the same public
        /// Root field.
        /// </summary>
        RBNodeBase<TKey> RBTreeUtils<TKey>.ITree.Root
        {
            get { return Root; }
        }

        /// <summary>
        /// Readonly and set once. Every search, range bound and join comparison orders keys through
        /// it, so it must agree with the order in which the nodes were placed.
        /// </summary>
        public readonly IComparer<TKey> Comparer;

        protected RBTreeBase(IComparer<TKey> keyComparer)
        {
            // A null comparer is rejected here, so Comparer is never null afterwards.
            Argument.NotNull(keyComparer, "keyComparer");
            Comparer = keyComparer;
        }

        /// <summary>
        /// Single-pass top-down removal. The walk descends from a sentinel to the last node on the
        /// search path, recoloring and rotating on the way. It records in f the last node whose key
        /// compares equal and asks predicate whether to delete it. When accepted, f receives q's
        /// contents through CopyFrom and q, the final node reached, is unlinked. Returns f on
        /// removal and null otherwise.
        /// </summary>
        public RBNodeBase<TKey> RemoveIf(TKey key, Func<RBNodeBase<TKey>, bool> predicate)
        {
            // Empty tree: nothing is visited, the predicate is never called and Count stays
            // unchanged.
            if (Root == null) return null;

            // Sentinel whose Right child is the root, so the root can be rotated or replaced like
            // any other child link. Its own default key is never compared, because the walk starts
            // at head.Right.
            var head = new RBNode<TKey, int>(default(TKey), default(int)) { Right = Root };
            // q is the current node, p its parent, g its grandparent, and f the matching node if
            // any.
            RBNodeBase<TKey> q = head, p = null, g = null, f = null;
            // The node indexer maps true to Right and false to Left, so starting with true makes
            // the first step land on head.Right, the root.
            var dir = true;
            // Null means no equal key was met, false means one was met but the predicate refused
            // it, and true means it was accepted. It is reassigned at each equal node, so the last
            // equal node on the path decides.
            bool? found = null;
            // The walk stops when the child in the chosen direction is null. That leaves q with at
            // most one child, which is what allows it to be unlinked below.
            while (q[dir] != null)
            {
                // Side taken from p to q. It is needed to rewrite p's link after a rotation and to
                // find q's sibling.
                var last = dir;

                // move pointers one level down the tree
                g = p;
                p = q;
                q = q[dir];
                // Compares the node's key against the searched key, so a negative result means the
                // node is smaller.
                var comp = Comparer.Compare(q.Key, key);
                if (comp == 0)
                {
                    // The predicate runs on every node along the path whose key compares equal.
                    f = q;
                    found = predicate(f);
                }
                // Goes right when q's key is smaller and left on equal or larger. After a match
                // the walk therefore enters the left subtree and keeps going right. For example,
                // when removing 5 whose left child 3 has right child 4, the path is 5, 3, 4, and
                // 4's contents end up in the node that held 5.
                dir = comp < 0;

                // push red node down
                if (IsBlack(q) && IsBlack(q[dir]))
                {
                    // q's other child is red: the result of q.SingleRotation(dir) replaces q under
                    // p, and p is moved to that result so later steps see the new parent.
                    if (IsRed(q[!dir]))
                    {
                        p = p[last] = q.SingleRotation(dir);
                    } else if (IsBlack(q[dir]))
                    {
                        // Sibling of q under p, on the side opposite the one the walk came from.
                        var s = p[!last];
                        if (s != null)
                        {
                            // Both of the sibling's children are black, so colors alone can move
                            // red down: p turns black and both s and q turn red.
                            if (IsBlack(s.Left) && IsBlack(s.Right))
                            {
                                // color flip
                                p.Color = NodeColor.Black;
                                s.Color = NodeColor.Red;
                                q.Color = NodeColor.Red;
                            } else
                            {
                                // Reference test of which side of g holds p, because the rotation
                                // result must be written back into that exact link.
                                var dl = (object)g.Right == (object)p;
                                // A red child of s on the same side as q calls for a double
                                // rotation at p; a red child on the far side needs only a single
                                // rotation.
                                if (IsRed(s[last])) g[dl] = p.DoubleRotation(last);
                                else if (IsRed(s[!last])) g[dl] = p.SingleRotation(last);
                                // The new subtree root turns red, its two children black, and q
                                // red, so the walk can continue below a red q.
                                g[dl].Color = NodeColor.Red;
                                q.Color = NodeColor.Red;
                                g[dl].Left.Color = NodeColor.Black;
                                g[dl].Right.Color = NodeColor.Black;
                            }
                        }
                    }
                }
            }

            // replace and remove if found

            if (f != null)
            {
                // Only an accepted match changes the structure here. On false or null the tree
                // keeps whatever rotations and recolors the walk already made.
                switch (found)
                {
                    case true:
                        // q, the last node on the path, donates its contents to f. When f and q
                        // are different nodes, f stays linked in the tree and q is the node
                        // detached.
                        f.CopyFrom(q);
                        // The (object) casts force a reference comparison. q[q.Left == null] picks
                        // Right when Left is null and Left otherwise, so q's only possible child
                        // takes its place under p.
                        p[(object)p.Right == (object)q] = q[q.Left == null];
                        break;
                }
            }

            // update root
            Root = head.Right;
            // Keeps the root black after the recoloring done on the way down.
            if (Root != null) Root.Color = NodeColor.Black;
            // Count drops only on an accepted removal. The returned reference is f as left by
            // CopyFrom, not the detached q.
            switch (found)
            {
                case true:
                    Count--;
                    return f;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Removes any node with an equal key, because the predicate always accepts. Returns true
        /// exactly when such a node was found.
        /// </summary>
        public bool Remove(TKey key)
        {
            return RemoveIf(key, _ => true) != null;
        }

        /// <summary>
        /// Only drops the reference to the root and zeroes Count; the nodes themselves are not
        /// touched.
        /// </summary>
        public void Clear()
        {
            Root = null;
            Count = 0;
        }

        public bool ContainsKey(TKey key)
        {
            return FindNode(key) != null;
        }

        /// <summary>
        /// A null child counts as not red.
        /// </summary>
        protected static bool IsRed(RBNodeBase<TKey> node)
        {
            return node != null && node.Color == NodeColor.Red;
        }

        /// <summary>
        /// A null child counts as black, which lets RemoveIf test missing children without separate
        /// null checks.
        /// </summary>
        protected static bool IsBlack(RBNodeBase<TKey> node)
        {
            return node == null || node.Color == NodeColor.Black;
        }

        /// <summary>
        /// Delegates the lookup to Root.Find with this tree's Comparer and returns null on an empty
        /// tree.
        /// </summary>
        public RBNodeBase<TKey> FindNode(TKey key)
        {
            if (Root == null) return null;

            return Root.Find(key, Comparer);
        }

        /// <summary>
        /// Builds a query object rather than walking now. The tree is read only when the result is
        /// enumerated, so each enumeration sees the tree's current nodes. An Order value outside
        /// the three handled throws.
        /// </summary>
        public IEnumerable<RBNodeBase<TKey>> FindNodesBetween(TKey min, bool minInclusive, TKey max, bool maxInclusive, Func<TKey, bool> keyPredicate, Order order)
        {
            switch (order)
            {
                case Order.Unordered:
                    return new UnorderedBetweenQuery(this, min, minInclusive, max, maxInclusive, keyPredicate);
                case Order.Ascending:
                    return new AscendingBetweenQuery(this, min, minInclusive, max, maxInclusive, keyPredicate);
                case Order.Descending:
                    return new DescendingBetweenQuery(this, min, minInclusive, max, maxInclusive, keyPredicate);
                default:
                    throw Error.UnexpectedEnumValue(order);
            }
        }

        /// <summary>
        /// Holds a range's bounds, flags and optional key predicate. GetEnumerator settles the
        /// degenerate ranges itself and hands the general case to the subclass's Between iterator,
        /// so each enumeration starts fresh.
        /// </summary>
        private abstract class BetweenQuery : IEnumerable<RBNodeBase<TKey>>
        {
            /// <summary>
            /// The tree whose Root and Comparer are read at each enumeration.
            /// </summary>
            protected readonly RBTreeBase<TKey> _owner;

            protected readonly TKey _min;
            protected readonly bool _minIncluding;

            protected readonly TKey _max;
            protected readonly bool _maxIncluding;

            /// <summary>
            /// Optional filter applied to keys inside the range. A null value means every key in
            /// range is yielded.
            /// </summary>
            protected readonly Func<TKey, bool> _keyPredicate;

            /// <summary>
            /// Shared enumerator returned for every range that yields nothing.
            /// </summary>
            static readonly IEnumerator<RBNodeBase<TKey>> emptyEnumerator = EmptyEnumerator<RBNodeBase<TKey>>.Instance;

            protected BetweenQuery(RBTreeBase<TKey> owner, TKey min, bool minInclusive,
                                                              TKey max, bool maxInclusive, Func<TKey, bool> keyPredicate)
            {
                _owner = owner;
                _keyPredicate = keyPredicate;
                this._min = min;
                this._max = max;
                _minIncluding = minInclusive;
                _maxIncluding = maxInclusive;
            }

            /// <summary>
            /// Empty tree or min above max: nothing. min below max: the subclass walk. Equal
            /// bounds: a single node is possible only when both ends are inclusive, and it is found
            /// with one FindNode lookup. For example, min 5 and max 5, both inclusive, yield the
            /// node keyed 5 if present.
            /// </summary>
            public IEnumerator<RBNodeBase<TKey>> GetEnumerator()
            {
                if (_owner.Root == null)
                {
                    return emptyEnumerator;
                }

                // Negative when min is below max. The sign picks among the three cases below.
                var minMaxCmp = _owner.Comparer.Compare(_min, _max);
                if (minMaxCmp > 0)
                {
                    return emptyEnumerator;
                }

                if (minMaxCmp < 0)
                {
                    return Between();
                }

                // Equal bounds with either end exclusive describe an empty range.
                if (!_minIncluding || !_maxIncluding)
                {
                    return emptyEnumerator;
                }

                var node = _owner.FindNode(_min);
                if (node == null)
                {
                    return emptyEnumerator;
                }

                // Wraps the single matching node so it is yielded exactly once.
                return new OnceEnumerator<RBNodeBase<TKey>>(node);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Called only when the tree is non-empty and min compares strictly below max.
            /// </summary>
            protected abstract IEnumerator<RBNodeBase<TKey>> Between();
        }

        private class UnorderedBetweenQuery : BetweenQuery
        {
            public UnorderedBetweenQuery(RBTreeBase<TKey> owner, TKey min, bool minInclusive, TKey max, bool maxInclusive, Func<TKey, bool> keyPredicate) : base(owner, min, minInclusive, max, maxInclusive, keyPredicate)
            {
            }

            /// <summary>
            /// Stack-based walk with no particular output order. The outer stack handles nodes
            /// tested against min. Once a node above min is found, its right subtree is explored on
            /// the second stack, where only max has to be checked, because every key there is
            /// already above min.
            /// </summary>
            protected override IEnumerator<RBNodeBase<TKey>> Between()
            {
                var nodes = new Stack<RBNodeBase<TKey>>();
                Stack<RBNodeBase<TKey>> lessNodes = null;
                nodes.Push(_owner.Root);
                // Compare(key, max) < maxCmpLimit means key <= max when the upper end is inclusive
                // and key < max when it is exclusive. For example, a key equal to max compares as
                // 0 and passes only when the limit is 1.
                var maxCmpLimit = _maxIncluding ? 1 : 0;
                while (nodes.Count > 0)
                {
                    var node = nodes.Pop();
                    int cmp = _owner.Comparer.Compare(node.Key, _min);
                    // Above min: the node itself may be in range, and both of its subtrees may
                    // still hold keys in range.
                    if (cmp > 0)
                    {
                        if (_owner.Comparer.Compare(node.Key, _max) < maxCmpLimit)
                        {
                            if (_keyPredicate == null || _keyPredicate(node.Key))
                            {
                                yield return node;
                            }
                        }
                        // The left subtree may hold keys on both sides of min, so it goes back on
                        // the outer stack.
                        if (node.Left != null)
                        {
                            nodes.Push(node.Left);
                        }
                        if (node.Right != null)
                        {
                            // Created lazily, the first time a right subtree has to be explored.
                            if (lessNodes == null)
                            {
                                lessNodes = new Stack<RBNodeBase<TKey>>();
                            }
                            lessNodes.Push(node.Right);
                            while (lessNodes.Count > 0)
                            {
                                node = lessNodes.Pop();
                                cmp = _owner.Comparer.Compare(node.Key, _max);
                                // Below max and, as a descendant of a node above min, also above
                                // min.
                                if (cmp < 0)
                                {
                                    if (_keyPredicate == null || _keyPredicate(node.Key))
                                    {
                                        yield return node;
                                    }
                                    // Every key in this left subtree lies between the ancestor
                                    // that was above min and this node that is below max, so the
                                    // whole subtree is yielded without any bound comparisons.
                                    if (node.Left != null)
                                    {
                                        // A leaf is yielded directly, which avoids starting a
                                        // Nodes() enumeration for a single node.
                                        if (node.Left.Left == null && node.Left.Right == null)
                                        {
                                            if (_keyPredicate == null || _keyPredicate(node.Left.Key))
                                            {
                                                yield return node.Left;
                                            }
                                        }
                                        else
                                        {
                                            // Without a predicate the subtree is copied through
                                            // unchanged.
                                            if (_keyPredicate == null)
                                            {
                                                foreach (var other in node.Left.Nodes())
                                                {
                                                    yield return other;
                                                }
                                            }
                                            else
                                            {
                                                foreach (var other in node.Left.Nodes())
                                                {
                                                    if (_keyPredicate == null || _keyPredicate(other.Key))
                                                    {
                                                        yield return other;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The right subtree may still hold keys below max.
                                    if (node.Right != null)
                                    {
                                        lessNodes.Push(node.Right);
                                    }
                                }
                                else
                                {
                                    // At or above max: only an equal key with an inclusive upper
                                    // end qualifies, and only the left subtree can hold smaller
                                    // keys.
                                    if (cmp == 0 && _maxIncluding)
                                    {
                                        if (_keyPredicate == null || _keyPredicate(node.Key))
                                        {
                                            yield return node;
                                        }
                                    }
                                    if (node.Left != null)
                                    {
                                        lessNodes.Push(node.Left);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // At or below min: only an equal key with an inclusive lower end
                        // qualifies, and only the right subtree can hold larger keys.
                        if (cmp == 0 && _minIncluding)
                        {
                            if (_keyPredicate == null || _keyPredicate(node.Key))
                            {
                                yield return node;
                            }
                        }
                        if (node.Right != null)
                        {
                            nodes.Push(node.Right);
                        }
                    }
                }
            }
        }

        private class AscendingBetweenQuery : BetweenQuery
        {
            public AscendingBetweenQuery(RBTreeBase<TKey> owner, TKey min, bool minInclusive, TKey max, bool maxInclusive, Func<TKey, bool> keyPredicate) : base(owner, min, minInclusive, max, maxInclusive, keyPredicate)
            {
            }

            /// <summary>
            /// Descends from the root toward min, going right past smaller keys and left past
            /// larger ones. It stops on an equal key or at a missing child, then steps to the
            /// successor if that node lies below min or equals an exclusive min. From there it
            /// walks forward with MoveNext until max is passed. For example, with keys 1 to 7,
            /// exclusive min 3 and inclusive max 6, it yields 4, 5 and 6.
            /// </summary>
            protected override IEnumerator<RBNodeBase<TKey>> Between()
            {
                // The using block disposes the navigator whether enumeration runs to the end or is
                // abandoned.
                using (var nav = new TreeNavigator<TKey>(_owner.Root))
                {
                    int cmp;
                    while (true)
                    {
                        cmp = _owner.Comparer.Compare(nav.Current.Key, _min);
                        if (cmp < 0)
                        {
                            if (nav.MoveRight())
                            {
                                continue;
                            }
                            break;
                        }
                        if (cmp > 0)
                        {
                            if (nav.MoveLeft())
                            {
                                continue;
                            }
                            break;
                        }
                        break;
                    }
                    if (cmp < 0 || (cmp == 0 && !_minIncluding))
                    {
                        // No successor means every key lies at or below min.
                        if (!nav.MoveNext())
                        {
                            yield break;
                        }
                    }
                    // now nav.Current is >= _min

                    if (_keyPredicate == null)
                    {
                        do
                        {
                            cmp = _owner.Comparer.Compare(nav.Current.Key, _max);
                            // Passing max ends the walk. The predicate below only filters, so it
                            // never stops the walk early.
                            if (cmp > 0 || (cmp == 0 && !_maxIncluding))
                            {
                                break;
                            }
                            yield return nav.Current;
                        } while (nav.MoveNext());
                    }
                    else
                    {
                        do
                        {
                            cmp = _owner.Comparer.Compare(nav.Current.Key, _max);
                            if (cmp > 0 || (cmp == 0 && !_maxIncluding))
                            {
                                break;
                            }
                            if (_keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        } while (nav.MoveNext());
                    }
                }
            }
        }

        private class DescendingBetweenQuery : BetweenQuery
        {
            public DescendingBetweenQuery(RBTreeBase<TKey> owner, TKey min, bool minInclusive, TKey max, bool maxInclusive, Func<TKey, bool> keyPredicate) : base(owner, min, minInclusive, max, maxInclusive, keyPredicate)
            {
            }

            /// <summary>
            /// Mirror of the ascending walk. It descends toward max, steps to the predecessor if
            /// the stopping node lies above max or equals an exclusive max, and walks backward with
            /// MovePrev until min is passed.
            /// </summary>
            protected override IEnumerator<RBNodeBase<TKey>> Between()
            {
                using (var nav = new TreeNavigator<TKey>(_owner.Root))
                {
                    int cmp;
                    while (true)
                    {
                        cmp = _owner.Comparer.Compare(nav.Current.Key, _max);
                        if (cmp < 0)
                        {
                            if (nav.MoveRight())
                            {
                                continue;
                            }
                            break;
                        }
                        if (cmp > 0)
                        {
                            if (nav.MoveLeft())
                            {
                                continue;
                            }
                            break;
                        }
                        break;
                    }
                    if (cmp > 0 || (cmp == 0 && !_maxIncluding))
                    {
                        // No predecessor means every key lies at or above max.
                        if (!nav.MovePrev())
                        {
                            yield break;
                        }
                    }
                    // now nav.Current is <= _max

                    if (_keyPredicate == null)
                    {
                        do
                        {
                            cmp = _owner.Comparer.Compare(nav.Current.Key, _min);
                            // Falling below min, or meeting an exclusive min, ends the backward
                            // walk.
                            if (cmp < 0 || (cmp == 0 && !_minIncluding))
                            {
                                break;
                            }
                            yield return nav.Current;
                        } while (nav.MovePrev());
                    }
                    else
                    {
                        do
                        {
                            cmp = _owner.Comparer.Compare(nav.Current.Key, _min);
                            if (cmp < 0 || (cmp == 0 && !_minIncluding))
                            {
                                break;
                            }
                            if (_keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        } while (nav.MovePrev());
                    }
                }
            }
        }

        /// <summary>
        /// Keys below limit, or at or below it when inclusive, in the requested order. An Order
        /// value outside the three handled throws ArgumentOutOfRangeException.
        /// </summary>
        public IEnumerable<RBNodeBase<TKey>> FindNodesLess(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate, Order order)
        {
            switch (order)
            {
                case Order.Unordered:
                    return FindNodesLessUnordered(limit, inclusive, keyPredicate);
                case Order.Ascending:
                    return FindNodesLessAscending(limit, inclusive, keyPredicate);
                case Order.Descending:
                    return FindNodesLessDescending(limit, inclusive, keyPredicate);
                default:
                    throw new ArgumentOutOfRangeException("order");
            }
        }

        /// <summary>
        /// Stack walk with no particular output order. A node below limit is yielded together with
        /// its entire left subtree, which is smaller still, and only its right subtree is searched
        /// further. A node at or above limit sends the search left. For example, with limit 4 and a
        /// root 4 whose children are 2 and 6, the root is yielded only if inclusive, then 2 and its
        /// left subtree are yielded and 2's right subtree is searched.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesLessUnordered(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            // Empty tree: the iterator ends without yielding anything.
            if (Root == null)
            {
                
            }
            else
            {
                var nodes = new Stack<RBNodeBase<TKey>>();
                nodes.Push(Root);
                while (nodes.Count > 0)
                {
                    var node = nodes.Pop();
                    int cmp = Comparer.Compare(node.Key, limit);
                    // Below limit, so this node and everything in its left subtree qualify without
                    // further comparisons.
                    if (cmp < 0)
                    {
                        if (keyPredicate == null || keyPredicate(node.Key))
                        {
                            yield return node;
                        }
                        if (node.Left != null)
                        {
                            if (keyPredicate == null)
                            {
                                foreach (var other in node.Left.Nodes())
                                {
                                    yield return other;
                                }
                            }
                            else
                            {
                                foreach (var other in node.Left.Nodes())
                                {
                                    if (keyPredicate(other.Key))
                                    {
                                        yield return other;
                                    }
                                }    
                            }
                        }
                        if (node.Right != null)
                        {
                            nodes.Push(node.Right);
                        }
                    }
                    else
                    {
                        // At or above limit: only an equal key with inclusive set qualifies, and
                        // larger keys are never searched.
                        if (cmp == 0 && inclusive)
                        {
                            if (keyPredicate == null || keyPredicate(node.Key))
                            {
                                yield return node;
                            }
                        }
                        if (node.Left != null)
                        {
                            nodes.Push(node.Left);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts at the smallest key and walks forward until limit is reached, so no descent is
        /// needed.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesLessAscending(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = new TreeNavigator<TKey>(Root))
                {
                    // Positions on the smallest key before the first comparison.
                    nav.MoveLeftest();
                    if (keyPredicate == null)
                    {
                        do
                        {
                            var cmp = Comparer.Compare(nav.Current.Key, limit);
                            // The first key beyond limit ends the walk, because every later key is
                            // larger.
                            if (cmp > 0 || (cmp == 0 && !inclusive))
                            {
                                break;
                            }
                            yield return nav.Current;
                        } while (nav.MoveNext());
                    }
                    else
                    {
                        do
                        {
                            var cmp = Comparer.Compare(nav.Current.Key, limit);
                            if (cmp > 0 || (cmp == 0 && !inclusive))
                            {
                                break;
                            }
                            if (keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        } while (nav.MoveNext());
                    }
                }
            }
        }

        /// <summary>
        /// Descends toward limit and yields the stopping node only if it lies within the bound. It
        /// then yields every predecessor without comparing, since all of them are smaller. For
        /// example, with keys 1, 3 and 5 under root 3 and limit 4, the descent stops at 5 (above
        /// the limit, so it is skipped) and then yields 3 and 1.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesLessDescending(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = new TreeNavigator<TKey>(Root))
                {
                    int cmp;
                    // Goes right past smaller keys and left past larger ones, ending on an equal
                    // key or where the needed child is missing.
                    while (true)
                    {
                        cmp = Comparer.Compare(nav.Current.Key, limit);
                        if (cmp < 0)
                        {
                            if (nav.MoveRight())
                            {
                                continue;
                            }
                            break;
                        }
                        if (cmp > 0)
                        {
                            if (nav.MoveLeft())
                            {
                                continue;
                            }
                            break;
                        }
                        break;
                    }
                    // The stopping node may lie just above limit, when the descent ended for lack
                    // of a left child, so it is tested before anything is yielded.
                    if (cmp < 0 || (cmp == 0 && inclusive))
                    {
                        if (keyPredicate == null || keyPredicate(nav.Current.Key))
                        {
                            yield return nav.Current;
                        }
                    }
                    // Every predecessor is smaller than the node checked above, so no further
                    // comparisons against limit are needed.
                    if (keyPredicate == null)
                    {
                        while (nav.MovePrev())
                        {
                            yield return nav.Current;
                        }
                    }
                    else
                    {
                        while (nav.MovePrev())
                        {
                            if (keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keys above limit, or at or above it when inclusive, in the requested order. An Order
        /// value outside the three handled throws.
        /// </summary>
        public IEnumerable<RBNodeBase<TKey>> FindNodesGreater(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate, Order order)
        {
            switch (order)
            {
                case Order.Unordered:
                    return FindNodesGreaterUnordered(limit, inclusive, keyPredicate);
                case Order.Ascending:
                    return FindNodesGreaterAscending(limit, inclusive, keyPredicate);
                case Order.Descending:
                    return FindNodesGreaterDescending(limit, inclusive, keyPredicate);
                default:
                    throw Error.UnexpectedEnumValue(order);
            }
        }

        /// <summary>
        /// Mirror of the unordered less-than walk. A node above limit is yielded together with its
        /// entire right subtree, and only its left subtree is searched further.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesGreaterUnordered(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            if (Root == null)
            {
                
            }
            else
            {
                var nodes = new Stack<RBNodeBase<TKey>>();
                nodes.Push(Root);
                while (nodes.Count > 0)
                {
                    var node = nodes.Pop();
                    int cmp = Comparer.Compare(node.Key, limit);
                    // Above limit, so this node and everything in its right subtree qualify
                    // without further comparisons.
                    if (cmp > 0)
                    {
                        if (keyPredicate == null || keyPredicate(node.Key))
                        {
                            yield return node;
                        }

                        if (node.Right != null)
                        {
                            if (keyPredicate == null)
                            {
                                foreach (var other in node.Right.Nodes())
                                {
                                    yield return other;
                                }
                            }
                            else
                            {
                                foreach (var other in node.Right.Nodes())
                                {
                                    if (keyPredicate(other.Key))
                                    {
                                        yield return other;
                                    }
                                }
                            }
                        }
                        if (node.Left != null)
                        {
                            nodes.Push(node.Left);
                        }
                    }
                    else
                    {
                        // At or below limit: only an equal key with inclusive set qualifies, and
                        // only the right subtree can hold larger keys.
                        if (cmp == 0 && inclusive)
                        {
                            if (keyPredicate == null || keyPredicate(node.Key))
                            {
                                yield return node;
                            }
                        }
                        if (node.Right != null)
                        {
                            nodes.Push(node.Right);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Descends toward limit, yields the stopping node only if it lies within the bound, then
        /// yields every successor without comparing, since all of them are larger.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesGreaterAscending(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = new TreeNavigator<TKey>(Root))
                {
                    int cmp;
                    while (true)
                    {
                        cmp = Comparer.Compare(nav.Current.Key, limit);
                        if (cmp < 0)
                        {
                            if (nav.MoveRight())
                            {
                                continue;
                            }
                            break;
                        }
                        if (cmp > 0)
                        {
                            if (nav.MoveLeft())
                            {
                                continue;
                            }
                            break;
                        }
                        break;
                    }
                    // The stopping node may lie just below limit, when the descent ended for lack
                    // of a right child, so it is tested first.
                    if (cmp > 0 || (cmp == 0 && inclusive))
                    {
                        if (keyPredicate == null || keyPredicate(nav.Current.Key))
                        {
                            yield return nav.Current;
                        }
                    }
                    if (keyPredicate == null)
                    {
                        while (nav.MoveNext())
                        {
                            yield return nav.Current;
                        }
                    }
                    else
                    {
                        while (nav.MoveNext())
                        {
                            if (keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts at the largest key and walks backward until a key falls below limit.
        /// </summary>
        private IEnumerable<RBNodeBase<TKey>> FindNodesGreaterDescending(TKey limit, bool inclusive, Func<TKey, bool> keyPredicate)
        {
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = new TreeNavigator<TKey>(Root))
                {
                    nav.MoveRightest();
                    if (keyPredicate == null)
                    {
                        do
                        {
                            var cmp = Comparer.Compare(nav.Current.Key, limit);
                            // The first key under limit ends the walk, because every earlier key
                            // is smaller.
                            if (cmp < 0 || (cmp == 0 && !inclusive))
                            {
                                break;
                            }
                            yield return nav.Current;
                        } while (nav.MovePrev());
                    }
                    else
                    {
                        do
                        {
                            var cmp = Comparer.Compare(nav.Current.Key, limit);
                            if (cmp < 0 || (cmp == 0 && !inclusive))
                            {
                                break;
                            }
                            if (keyPredicate(nav.Current.Key))
                            {
                                yield return nav.Current;
                            }
                        } while (nav.MovePrev());
                    }
                }
            }
        }

        /// <summary>
        /// Same as Nodes(Order.Unordered).
        /// </summary>
        public IEnumerable<RBNodeBase<TKey>> Nodes()
        {
            return Nodes(Order.Unordered);
        }

        /// <summary>
        /// Delegates to the RBTreeUtils helpers, which receive this tree through its ITree
        /// interface. An Order value outside the three handled throws ArgumentOutOfRangeException.
        /// </summary>
        public IEnumerable<RBNodeBase<TKey>> Nodes(Order order)
        {
            switch (order)
            {
                case Order.Unordered:
                    return RBTreeUtils<TKey>.Nodes(this);
                case Order.Ascending:
                    return RBTreeUtils<TKey>.NodesAscending(this);
                case Order.Descending:
                    return RBTreeUtils<TKey>.NodesDescending(this);
                default:
                    throw new ArgumentOutOfRangeException("order");
            }
        }

        /// <summary>
        /// An empty tree gives an empty string. Otherwise Root.Dump writes the tree through an
        /// indenting writer layered over sw, and the text is read after the using block has ended.
        /// </summary>
        public override string ToString()
        {
            if (Root == null)
            {
                return string.Empty;
            }

            var sw = new StringWriter();
            using (var writer = new IndentedTextWriter(sw))
            {
                Root.Dump(writer);
            }
            return sw.ToString();
        }

        #region Merge join

        /// <summary>
        /// One row of a tree-to-tree join. Node1 is from this tree and Node2 from the other; the
        /// left joins leave Node2 null when a node has no match.
        /// </summary>
        public struct NodePair
        {
            public RBNodeBase<TKey> Node1;
            public RBNodeBase<TKey> Node2;

            public bool Equals(NodePair obj)
            {
                // Compares both nodes with object.Equals.
                return Equals(obj.Node1, Node1) && Equals(obj.Node2, Node2);
            }

            public override bool Equals(object obj)
            {
                if (obj.GetType() != typeof(NodePair))
                {
                    return false;
                }
                return Equals((NodePair)obj);
            }

            public override int GetHashCode()
            {
                // The unchecked block lets the multiply by 397 wrap on overflow instead of
                // throwing. A null node contributes 0.
                unchecked
                {
                    return ((Node1 != null ? Node1.GetHashCode() : 0) * 397) ^ (Node2 != null ? Node2.GetHashCode() : 0);
                }
            }
        }

        /// <summary>
        /// One row of a tree-to-sequence join. The right joins leave Node null when an item has no
        /// matching node.
        /// </summary>
        public struct NodeItemPair<T>
        {
            public RBNodeBase<TKey> Node;
            public T Item;

            public bool Equals(NodeItemPair<T> obj)
            {
                return Equals(obj.Node, Node) && Equals(obj.Item, Item);
            }

            public override bool Equals(object obj)
            {
                if (obj.GetType() != typeof(NodeItemPair<T>))
                {
                    return false;
                }
                return Equals((NodeItemPair<T>)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // A null Item contributes 0, so default items still hash.
                    return ((Node != null ? Node.GetHashCode() : 0) * 397) ^ (Item == null ? 0 : Item.GetHashCode());
                }
            }
        }

        public struct NodeSeqPair<T>
        {
            public RBNodeBase<TKey> Node;
            public IEnumerable<T> Items;
        }
        /// <summary>
        /// Inner merge join of two trees by key, walking both trees with navigators in the
        /// requested direction.
        /// </summary>
        public IEnumerable<NodePair> TreeMergeJoinNodes(RBTreeBase<TKey> inner, bool ascending)
        {
            if (ascending)
            {
                return TreeMergeJoinNodesAscending(inner);
            }
            return TreeMergeJoinNodesDescending(inner);
        }

        /// <summary>
        /// Both navigators advance only forward. On a key tie the pair is yielded and then the
        /// outer moves on one node. Whichever side lags is moved with MoveNextTo toward the other
        /// side's key. Any move that returns false ends the join, so both sides must be ordered by
        /// the same Comparer.
        /// </summary>
        private IEnumerable<NodePair> TreeMergeJoinNodesAscending(RBTreeBase<TKey> inner)
        {

            // If either tree is empty nothing is yielded.
            if (Root != null)
            {
                if (inner.Root == null)
                {
                    yield break;
                }
                using (var outNav = CreateNavigator())
                using (var inNav = inner.CreateNavigator())
                {
                    // The outer side starts at its smallest key.
                    outNav.MoveLeftest();
                    // Moves the inner navigator left while the outer's smallest key is below the
                    // inner's current key, to bring it near where matches can start.
                    while (Comparer.Compare(outNav.Current.Key, inNav.Current.Key) < 0)
                    {
                        if (!inNav.MoveLeft())
                        {
                            break;
                        }
                    }
                    while (true)
                    {
                        var cmp = Compare(outNav, inNav);
                        if (cmp == 0)
                        {
                            // A null key never produces a pair in this inner join.
                            if (outNav.Current.Key != null)
                            {
                                yield return new NodePair
                                {
                                    Node1 = outNav.Current,
                                    Node2 = inNav.Current
                                };
                            }
                            if (!outNav.MoveNext())
                            {
                                break;
                            }
                            // After the outer advances, the inner is moved toward the outer's new
                            // key. A false result ends the join.
                            if (!inNav.MoveNextTo(outNav._current.Key))
                            {
                                break;
                            }
                        }
                        else if (cmp < 0)
                        {
                            // The outer key is smaller, so the outer is the side moved, toward the
                            // inner's key.
                            if (!outNav.MoveNextTo(inNav._current.Key))
                            {
                                yield break;
                            }
                        }
                        else
                        {
                            // The inner key is smaller, so the inner is moved toward the outer's
                            // key.
                            if (!inNav.MoveNextTo(outNav._current.Key))
                            {
                                yield break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the ascending tree join. It starts at the outer's largest key, moves backward
        /// with MovePrev and MovePrevTo, and lets whichever side has the larger key catch up.
        /// </summary>
        private IEnumerable<NodePair> TreeMergeJoinNodesDescending(RBTreeBase<TKey> inner)
        {
            if (Root != null)
            {
                if (inner.Root == null)
                {
                    yield break;
                }
                using (var outNav = CreateNavigator())
                using (var inNav = inner.CreateNavigator())
                {
                    outNav.MoveRightest();
                    // Moves the inner navigator right while the outer's largest key exceeds its
                    // current key.
                    while (Comparer.Compare(outNav.Current.Key, inNav.Current.Key) > 0)
                    {
                        if (!inNav.MoveRight())
                        {
                            break;
                        }
                    }
                    while (true)
                    {
                        var cmp = Compare(outNav, inNav);
                        if (cmp == 0)
                        {
                            if (outNav.Current.Key != null)
                            {
                                yield return new NodePair
                                {
                                    Node1 = outNav.Current,
                                    Node2 = inNav.Current
                                };
                            }
                            if (!outNav.MovePrev())
                            {
                                break;
                            }
                            if (!inNav.MovePrevTo(outNav._current.Key))
                            {
                                break;
                            }
                        }
                        else if (cmp < 0)
                        {
                            // The outer key is smaller, which means the inner is the one still
                            // ahead in descending order, so the inner is moved back toward the
                            // outer key.
                            if (inNav.MovePrevTo(outNav._current.Key))
                            {
                                continue;
                            }
                            yield break;
                        }
                        else
                        {
                            // The outer key is larger, so the outer is moved back toward the inner
                            // key.
                            if (outNav.MovePrevTo(inNav._current.Key))
                            {
                                continue;
                            }
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the Current keys of two enumerators. The navigators are passed in here as
        /// enumerators of nodes.
        /// </summary>
        private int Compare(IEnumerator<RBNodeBase<TKey>> iter1, IEnumerator<RBNodeBase<TKey>> iter2)
        {
            return Comparer.Compare(iter1.Current.Key, iter2.Current.Key);
        }

        /// <summary>
        /// Inner merge join that walks both trees' Nodes(order) enumerations rather than
        /// navigators. Either tree empty, or either enumeration empty, yields nothing.
        /// </summary>
        public IEnumerable<NodePair> MergeJoinNodes(RBTreeBase<TKey> tree2, bool ascending)
        {
            if (Root != null)
            {
                if (tree2.Root == null)
                {
                    yield break;
                }
                var order = ascending ? Order.Ascending : Order.Descending;
                // merge join with the tree results
                int sign = ascending ? 1 : -1;
                using (var iter1 = Nodes(order).GetEnumerator())
                using (var iter2 = tree2.Nodes(order).GetEnumerator())
                {
                    if (iter1.MoveNext() && iter2.MoveNext())
                    {
                        while (true)
                        {
                            var cmp = sign * Compare(iter1, iter2);
                            if (cmp == 0)
                            {
                                // key ranges are equal
                                if (iter1.Current.Key != null)
                                {
                                    yield return new NodePair
                                    {
                                        Node1 = iter1.Current,
                                        Node2 = iter2.Current,
                                    };
                                }
                            }
                            else if (cmp < 0)
                            {
                                // The first sequence is behind, so only it advances. Running out
                                // ends the join.
                                if (!iter1.MoveNext())
                                {
                                    yield break;
                                }
                                continue;
                            }
                            else
                            {
                                if (!iter2.MoveNext())
                                {
                                    yield break;
                                }
                                continue;
                            }
                            // After a match both sides advance, and either one running out ends
                            // the join.
                            if (!iter1.MoveNext())
                            {
                                yield break;
                            }
                            if (!iter2.MoveNext())
                            {
                                yield break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Left merge join over Nodes(order): each node of this tree yields exactly one pair. Node2
        /// is set only when tree2 holds an equal key and the key is not null.
        /// </summary>
        public IEnumerable<NodePair> LeftMergeJoinNodes(RBTreeBase<TKey> tree2, bool ascending)
        {
            if (Root == null)
            {
                yield break;
            }
            var order = ascending ? Order.Ascending : Order.Descending;
            int sign = ascending ? 1 : -1;
            // With an empty second tree every node is yielded unmatched, in the requested order.
            if (tree2.Root == null)
            {
                foreach (var outerNode in Nodes(order))
                {
                    yield return new NodePair
                    {
                        Node1 = outerNode
                    };
                }
                yield break;
            }
            using (var iter1 = Nodes(order).GetEnumerator())
            using (var iter2 = tree2.Nodes(order).GetEnumerator())
            {
                // The return values are not checked; both roots were tested for null above.
                iter1.MoveNext();
                iter2.MoveNext();
                while (true)
                {
                    var cmp = sign * Compare(iter1, iter2);
                    if (cmp == 0)
                    {
                        // A null key still appears in the output, but it is never paired.
                        yield return new NodePair
                        {
                            Node1 = iter1.Current,
                            Node2 = iter1.Current.Key == null ? null : iter2.Current
                        };

                        if (!iter1.MoveNext())
                        {
                            yield break;
                        }
                        // The current outer node has already advanced but has not been yielded. If
                        // tree2 runs out here, the loop below yields it and the rest, all
                        // unmatched.
                        if (!iter2.MoveNext())
                        {
                            break;
                        }
                    }
                    else if (cmp < 0)
                    {
                        // The outer key is behind, so it has no match and is yielded alone before
                        // the outer advances.
                        yield return new NodePair
                        {
                            Node1 = iter1.Current,
                        };
                        if (!iter1.MoveNext())
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        // The inner key is behind. Only the inner advances, and the current outer
                        // node is left for the next comparison or for the loop below.
                        if (iter2.MoveNext())
                        {
                            continue;
                        }
                        break; //  yield result for rest of nodes below
                    }
                }
                // yield result for rest of nodes
                do
                {
                    // Runs only when tree2 is exhausted and iter1 sits on a node not yet yielded.
                    // Every remaining outer node is yielded unmatched.
                    yield return new NodePair
                    {
                        Node1 = iter1.Current,
                    };
                } while (iter1.MoveNext());
            }
        }

        /// <summary>
        /// Left merge join of two trees using navigators, in the requested direction.
        /// </summary>
        public IEnumerable<NodePair> LeftTreeMergeJoinNodes(RBTreeBase<TKey> inner, bool ascending)
        {
            if (ascending)
            {
                return LeftTreeMergeJoinNodesAscending(inner);
            }
            return LeftTreeMergeJoinNodesDescending(inner);
        }

        /// <summary>
        /// Navigator version of the left join: each node of this tree yields exactly one pair. On a
        /// tie, Node2 is the inner node unless the key is null. Outer nodes behind the inner key
        /// are yielded unmatched, and when the inner runs out the remaining outer nodes follow
        /// unmatched.
        /// </summary>
        private IEnumerable<NodePair> LeftTreeMergeJoinNodesAscending(RBTreeBase<TKey> inner)
        {
            if (Root == null)
            {
                yield break;
            }
            // An empty inner tree leaves every outer node unmatched, in ascending order.
            if (inner.Root == null)
            {
                foreach (var outerNode in Nodes(Order.Ascending))
                {
                    yield return new NodePair
                                        {
                                            Node1 = outerNode
                                        };
                }
                yield break;
            }
            using (var outNav = CreateNavigator())
            using (var inNav = inner.CreateNavigator())
            {
                outNav.MoveLeftest();
                // Moves the inner navigator left while the outer's smallest key is below its
                // current key.
                while (Comparer.Compare(outNav.Current.Key, inNav.Current.Key) < 0)
                {
                    if (!inNav.MoveLeft())
                    {
                        break;
                    }
                }
                while (true)
                {
                    var cmp = Compare(outNav, inNav);
                    if (cmp == 0)
                    {
                        yield return new NodePair
                            {
                                Node1 = outNav.Current,
                                Node2 = outNav.Current.Key == null ? null : inNav.Current
                            };

                        if (!outNav.MoveNext())
                        {
                            yield break;
                        }
                        // The outer has already advanced to a node not yet yielded. If the inner
                        // cannot reach it, the loop below yields that node and the rest unmatched.
                        if (!inNav.MoveNextTo(outNav._current.Key))
                        {
                            break;
                        }
                    }
                    else if (cmp > 0)
                    {
                        // The inner key is smaller, so only the inner is moved toward the outer
                        // key. A false result leaves the current outer node for the loop below.
                        if (inNav.MoveNextTo(outNav._current.Key))
                        {
                            continue;
                        }
                        break; //  yield result for rest of nodes below
                    }
                    else
                    {
                        // The outer key is smaller and has no partner, so it is yielded alone
                        // before the outer advances.
                        yield return new NodePair
                            {
                                Node1 = outNav.Current,
                            };
                        if (!outNav.MoveNext())
                        {
                            yield break;
                        }
                        continue;
                    }
                }
                // yield result for rest of nodes
                do
                {
                    // Reached only by a break, when the outer navigator sits on a node not yet
                    // yielded.
                    yield return new NodePair
                                            {
                                                Node1 = outNav.Current,
                                            };
                } while (outNav.MoveNext());
            }
        }

        /// <summary>
        /// Descending mirror of the navigator left join. Outer nodes with keys larger than the
        /// inner's current key are yielded unmatched, and a lagging inner is moved back with
        /// MovePrevTo.
        /// </summary>
        private IEnumerable<NodePair> LeftTreeMergeJoinNodesDescending(RBTreeBase<TKey> inner)
        {
            if (Root == null)
            {
                yield break;
            }
            if (inner.Root == null)
            {
                foreach (var outerNode in Nodes(Order.Descending))
                {
                    yield return new NodePair
                    {
                        Node1 = outerNode
                    };
                }
                yield break;
            }
            using (var outNav = CreateNavigator())
            using (var inNav = inner.CreateNavigator())
            {
                outNav.MoveRightest();
                // Moves the inner navigator right while the outer's largest key exceeds its
                // current key.
                while (Comparer.Compare(outNav.Current.Key, inNav.Current.Key) > 0)
                {
                    if (!inNav.MoveRight())
                    {
                        break;
                    }
                }
                while (true)
                {
                    var cmp = Compare(outNav, inNav);
                    if (cmp == 0)
                    {
                        yield return new NodePair
                        {
                            Node1 = outNav.Current,
                            Node2 = outNav.Current.Key == null ? null : inNav.Current
                        };

                        if (!outNav.MovePrev())
                        {
                            yield break;
                        }
                        if (!inNav.MovePrevTo(outNav._current.Key))
                        {
                            break;
                        }
                    }
                    else if (cmp < 0)
                    {
                        // The outer key is smaller, so the inner is still ahead in descending
                        // order and is moved back toward it. A false result falls through to the
                        // break below.
                        if (inNav.MovePrevTo(outNav._current.Key))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // The outer key is larger and has no partner, so it is yielded alone
                        // before the outer moves back.
                        yield return new NodePair
                        {
                            Node1 = outNav.Current,
                        };
                        if (!outNav.MovePrev())
                        {
                            yield break;
                        }
                        continue;
                    }
                    // Reached when the inner cannot follow the outer. The current outer node, not
                    // yet yielded, starts the unmatched tail.
                    break; //  yield result for rest of nodes below
                }
                // yield result for rest of nodes
                do
                {
                    yield return new NodePair
                    {
                        Node1 = outNav.Current,
                    };
                } while (outNav.MovePrev());
            }
        }

        /// <summary>
        /// Compares the enumerator's current node key with a key taken from a sequence item.
        /// </summary>
        private int Compare(IEnumerator<RBNodeBase<TKey>> iter1, TKey key)
        {
            return Comparer.Compare(iter1.Current.Key, key);
        }
        #endregion

        #region Sequence join

        /// <summary>
        /// Inner join of this tree with a sequence by the key keySelector extracts. If
        /// Sequence.IsOrderedSequence does not recognise the source as ordered in the requested
        /// direction, the source is first sorted with this tree's Comparer projected through the
        /// selector, because the merge below requires items in key order.
        /// </summary>
        public IEnumerable<NodeItemPair<T>> MergeJoinNodes<T>(IEnumerable<T> source, Function<T, TKey> keySelector, bool ascending)
        {
            if (!Sequence.IsOrderedSequence(source, keySelector.Expression, ascending))
            {
                // The projected comparer orders items by their selected keys using this tree's
                // Comparer, in the requested direction.
                var comparer = Comparer.Project(keySelector.AsDelegate(), ascending);
                source = Sequence.OrderBy(source, comparer);
            }
            if (!ascending)
            {
                return MergeJoinNodesDescending(source, keySelector.AsDelegate());
            }
            return MergeJoinNodesAscending(source, keySelector.AsDelegate());
        }

        /// <summary>
        /// For each item, the navigator moves forward past smaller keys, while items whose keys lie
        /// below the current node are skipped. The navigator is not advanced after a match, so
        /// consecutive items with the same key all pair with one node. For example, with the
        /// navigator on 2 in a tree of 1, 2 and 3, items keyed 2, 2 and 4 give two pairs on node 2.
        /// The navigator then reaches 3, has no next node, and the join ends.
        /// </summary>
        private IEnumerable<NodeItemPair<T>> MergeJoinNodesAscending<T>(IEnumerable<T> orderedSource, Func<T, TKey> keySelector)
        {
            // Empty tree: the join yields nothing.
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = CreateNavigator())
                using (var iter = orderedSource.GetEnumerator())
                {
                    // Empty source: nothing to join.
                    if (!iter.MoveNext())
                    {
                        yield break;
                    }

                    var key1 = keySelector(iter.Current);
                    // Moves the navigator left while its key exceeds the first item's key, to
                    // bring it near the start of the matches.
                    while (Comparer.Compare(nav.Current.Key, key1) > 0)
                    {
                        if (!nav.MoveLeft())
                        {
                            break;
                        }
                    }

                    do
                    {
                        var key2 = keySelector(iter.Current);
                        while (true)
                        {
                            var cmp = Compare(nav, key2);
                            if (cmp == 0)
                            {
                                break;
                            }
                            // The node is behind the item, so the node advances. Running out of
                            // nodes ends the join, since every later item key is at least as
                            // large.
                            if (cmp < 0)
                            {
                                if (nav.MoveNext())
                                {
                                    continue;
                                }
                                yield break;
                            }
                            // The node is ahead, so this item has no match and is skipped.
                            if (iter.MoveNext() == false)
                            {
                                yield break;
                            }
                            key2 = keySelector(iter.Current);
                        }
                        // A node with a null key is never paired.
                        if (nav.Current.Key != null)
                        {
                            yield return new NodeItemPair<T>
                            {
                                Node = nav.Current,
                                Item = iter.Current,
                            };
                        }
                    } while (iter.MoveNext());
                }
            }
        }

        /// <summary>
        /// Descending mirror of the sequence join. Items arrive largest first, the navigator moves
        /// back with MovePrev past larger keys, and items below the current node are skipped.
        /// </summary>
        private IEnumerable<NodeItemPair<T>> MergeJoinNodesDescending<T>(IEnumerable<T> orderedSource, Func<T, TKey> keySelector)
        {
            if (Root == null)
            {
                
            }
            else
            {
                using (var nav = CreateNavigator())
                using (var iter = orderedSource.GetEnumerator())
                {
                    if (!iter.MoveNext())
                    {
                        yield break;
                    }
                    var key1 = keySelector(iter.Current);
                    // Moves the navigator right while its key is below the first item's key.
                    while (Compare(nav, key1) < 0)
                    {
                        if (!nav.MoveRight())
                        {
                            break;
                        }
                    }
                    do
                    {
                        var key2 = keySelector(iter.Current);
                        while (true)
                        {
                            var cmp = Compare(nav, key2);
                            if (cmp == 0)
                            {
                                break;
                            }
                            // The node is smaller, so in descending order this item has no match
                            // and the next item is taken.
                            if (cmp < 0)
                            {
                                if (!iter.MoveNext())
                                {
                                    yield break;
                                }
                                key2 = keySelector(iter.Current);
                            }
                            else
                            {
                                // The node is larger, so it steps back. Running out of nodes ends
                                // the join.
                                if (!nav.MovePrev())
                                {
                                    yield break;
                                }
                            }
                        }

                        if (nav.Current.Key != null)
                        {
                            yield return new NodeItemPair<T>
                            {
                                Node = nav.Current,
                                Item = iter.Current,
                            };
                        }
                    } while (iter.MoveNext());
                }
            }
        }

        /// <summary>
        /// Right join with a sequence: each item yields exactly one pair, and Node is set only when
        /// an equal, non-null key exists in the tree. The source is sorted first in the same way as
        /// MergeJoinNodes.
        /// </summary>
        public IEnumerable<NodeItemPair<T>> RightMergeJoinNodes<T>(IEnumerable<T> source, Function<T, TKey> keySelector, bool ascending)
        {
            if (!Sequence.IsOrderedSequence(source, keySelector.Expression, ascending))
            {
                var comparer = Comparer.Project(keySelector.AsDelegate(), ascending);
                source = Sequence.OrderBy(source, comparer);
            }
            if (!ascending)
            {
                return RightMergeJoinNodesDescending(source, keySelector.AsDelegate());
            }
            return RightMergeJoinNodesAscending(source, keySelector.AsDelegate());
        }

        /// <summary>
        /// Ascending right join. Each item first moves the navigator forward past smaller keys; it
        /// is then yielded matched on a tie or alone when the node is larger. Once the navigator
        /// runs out, every remaining item, starting with the current one, is yielded unmatched.
        /// </summary>
        private IEnumerable<NodeItemPair<T>> RightMergeJoinNodesAscending<T>(IEnumerable<T> orderedSource, Func<T, TKey> keySelector)
        {
            if (Root == null)
            {
                // there's no left object to match so don't join.
                foreach (var innerItem in orderedSource)
                {
                    yield return new NodeItemPair<T>
                    {
                        Item = innerItem,
                    };
                }
            }
            else
            {
                using (var nav = CreateNavigator())
                using (var iter = orderedSource.GetEnumerator())
                {
                    if (!iter.MoveNext())
                    {
                        yield break;
                    }

                    var key1 = keySelector(iter.Current);
                    while (Comparer.Compare(nav.Current.Key, key1) > 0)
                    {
                        if (!nav.MoveLeft())
                        {
                            break;
                        }
                    }

                    // The navigator is moved only forward, so items with equal keys can all match
                    // the same node.
                    do
                    {
                        var key2 = keySelector(iter.Current);
                        var cmp = Compare(nav, key2);
                        if (cmp < 0)
                        {
                            do
                            {
                                if (!nav.MoveNext())
                                {
                                    break;
                                }
                                cmp = Compare(nav, key2);
                            } while (cmp < 0);
                            // The navigator has no node at or above this item's key. The current
                            // item, not yet yielded, and all later items are unmatched.
                            if (cmp < 0)
                            {
                                goto rest;
                            }
                        }
                        if (cmp == 0)
                        {
                            // A null item key is yielded without a node.
                            yield return new NodeItemPair<T>
                            {
                                Item = iter.Current,
                                Node = key2 == null ? null : nav.Current,
                            };
                        }
                        else if (cmp > 0)
                        {
                            // The node is larger than the item key, so the item is yielded alone.
                            yield return new NodeItemPair<T>
                            {
                                Item = iter.Current,
                            };
                        }
                    } while (iter.MoveNext());
                    // Every item was handled in the loop, so the tail below is skipped.
                    yield break;

                    // yield result for rest of nodes
                    rest:
                    do
                    {
                        // Entered only by the goto, with the current item still unyielded. No node
                        // can match any remaining item.
                        yield return new NodeItemPair<T>
                        {
                            Item = iter.Current,
                        };
                    } while (iter.MoveNext());
                }
            }
        }

        /// <summary>
        /// Descending mirror of the right join. The navigator moves back past larger keys, items
        /// above every remaining node are yielded unmatched, and items below the current node are
        /// yielded alone.
        /// </summary>
        private IEnumerable<NodeItemPair<T>> RightMergeJoinNodesDescending<T>(IEnumerable<T> orderedSource, Func<T, TKey> keySelector)
        {
            if (Root == null)
            {
                // there's no left object to match so don't join.
                foreach (var innerItem in orderedSource)
                {
                    yield return new NodeItemPair<T>
                    {
                        Item = innerItem,
                    };
                }
            }
            else
            {
                using (var nav = CreateNavigator())
                using (var iter = orderedSource.GetEnumerator())
                {
                    if (!iter.MoveNext())
                    {
                        yield break;
                    }

                    var key1 = keySelector(iter.Current);
                    // Moves the navigator right while its key is below the first item's key.
                    while (Compare(nav, key1) < 0)
                    {
                        if (!nav.MoveRight())
                        {
                            break;
                        }
                    }

                    do
                    {
                        var key2 = keySelector(iter.Current);
                        var cmp = Compare(nav, key2);
                        if (cmp > 0)
                        {
                            do
                            {
                                if (!nav.MovePrev())
                                {
                                    break;
                                }
                                cmp = Compare(nav, key2);
                            } while (cmp > 0);
                            // The navigator has no node at or below this item's key, so the
                            // current item and all later items are unmatched.
                            if (cmp > 0)
                            {
                                goto rest;
                            }
                        }
                        if (cmp == 0)
                        {
                            yield return new NodeItemPair<T>
                            {
                                Item = iter.Current,
                                Node = key2 == null ? null : nav.Current,
                            };
                        }
                        else if (cmp < 0)
                        {
                            // The node is smaller than the item key, so in descending order the
                            // item has no match.
                            yield return new NodeItemPair<T>
                            {
                                Item = iter.Current,
                            };
                        }
                    } while (iter.MoveNext());
                    yield break;

                    // yield result for rest of nodes
                    rest:
                    do
                    {
                        yield return new NodeItemPair<T>
                        {
                            Item = iter.Current,
                        };
                    } while (iter.MoveNext());
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a navigator over the current Root and passes this tree's Comparer, unlike the
        /// TreeNavigator(Root) instances that the range queries construct.
        /// </summary>
        public TreeNavigator<TKey> CreateNavigator()
        {
            return new TreeNavigator<TKey>(Root, Comparer);
        }
    }
}
