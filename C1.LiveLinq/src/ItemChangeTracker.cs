/*
 * Keeps one property-change listener subscribed to the items currently in a sequence and re-raises
 * their changes through ItemChanged. The constructor hooks the listener's event and then
 * subscribes every existing item. After that, ApplyRowChange keeps the subscriptions in step with
 * each added, removed, replaced or reset row.
 */
using System;
using System.Collections.Generic;
using C1.LiveLinq.Listeners;
using C1.LiveLinq.LiveViews;

internal class ItemChangeTracker<T>
{
    private readonly IEnumerable<T> items;
    private readonly IPropertyChangeListener<T> listener;

    public ItemChangeTracker(IEnumerable<T> items, IPropertyChangeListener<T> listener)
    {
        this.items = items;
        this.listener = listener;

        // The event sender is cast back to T, so the listener must raise it with the changed item
        // as sender.
        this.listener.PropertyChanged += (s, e) => ItemChanged((T)s);

        Reset();
    }

    private void StartItemListener(T item) => this.listener.StartListening(item);

    private void StopItemListener(T item) => this.listener.StopListening(item);

    private void ClearListener() => this.listener.Clear();

    private void Reset()
    {
        this.ClearListener();
        foreach (var item in this.items)
            this.StartItemListener(item);
    }

    /// <summary>
    /// Starts with an empty handler, so raising it never needs a null check.
    /// </summary>
    public event Action<T> ItemChanged = _ => { };

    public void ApplyRowChange(RowChange<T> change)
    {
        var item = change.Row == null ? default(T) : (T)change.Row.GetItem();
        switch (change.Type)
        {
            case RowChangeType.Add:
                if (item != null) StartItemListener(item);
                break;
            case RowChangeType.Remove:
                if (item != null) StopItemListener(item);
                break;
            case RowChangeType.Replace:
                // On a replace, the change's AlternativeItem stops being tracked and the row's
                // current item starts being tracked.
                if (change.AlternativeItem != null) StopItemListener(change.AlternativeItem);
                if (item != null) StartItemListener(item);
                break;
            case RowChangeType.Reset:
                Reset();
                break;
            default:
                break;
        }
    }
}
