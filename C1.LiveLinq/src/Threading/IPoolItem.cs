/*
 * A pool member that exposes IsFree and an event for changes to it.
 */
using System;

namespace C1.LiveLinq.Threading
{
    internal interface IPoolItem
    {
        event EventHandler IsFreeChanged;
        bool IsFree { get; }
    }
}
