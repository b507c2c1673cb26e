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
            return _bindingList ?? (_bindingList = new System.ComponentModel.BindingList<T>(this));
        }
    }
}
