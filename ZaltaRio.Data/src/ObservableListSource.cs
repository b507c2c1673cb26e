using System.Collections.Generic;

namespace ZaltaRio.Data
{
    /// <summary>
    /// Lets data binding use this collection, because IListSource hands out a BindingList wrapped
    /// around it.
    /// </summary>
    public class ObservableListSource<T> : System.Collections.ObjectModel.ObservableCollection<T>,
                                           System.ComponentModel.IListSource
        where T : class
    {
        System.ComponentModel.IBindingList _bindingList;

        bool System.ComponentModel.IListSource.ContainsListCollection => false;

        System.Collections.IList System.ComponentModel.IListSource.GetList()
        {
            // The wrapper is built once and cached, so every binding shares it.
            return _bindingList ?? (_bindingList = new Omot(this));
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // The wrapper announces the edits made through it; an edit made on the collection itself
            // resets the bindings on the shared wrapper.
            if (_bindingList is Omot omot && !omot.Menja)
                omot.ResetBindings();
        }

        /// <summary>
        /// The wrapper, marking while an edit made through it reaches the collection.
        /// </summary>
        class Omot : System.ComponentModel.BindingList<T>
        {
            public bool Menja;

            public Omot(IList<T> lista) : base(lista) { }

            void Kroz(System.Action izmena)
            {
                Menja = true;
                try { izmena(); }
                finally { Menja = false; }
            }

            protected override void InsertItem(int index, T item) => Kroz(() => base.InsertItem(index, item));
            protected override void RemoveItem(int index) => Kroz(() => base.RemoveItem(index));
            protected override void SetItem(int index, T item) => Kroz(() => base.SetItem(index, item));
            protected override void ClearItems() => Kroz(() => base.ClearItems());
        }
    }
}
