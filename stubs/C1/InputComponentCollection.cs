// Stand-in for the vendor's C1.Win.C1InputPanel.InputComponentCollection: the items of a C1InputPanel.
using System.Collections.ObjectModel;

namespace C1.Win.C1InputPanel
{
    public class InputComponentCollection : Collection<InputComponent>
    {
        readonly C1InputPanel _panel;

        internal InputComponentCollection(C1InputPanel panel)
        {
            _panel = panel;
        }

        public void AddRange(InputComponent[] items)
        {
            foreach (var i in items) Add(i);
        }

        /// <summary>
        /// Removing an item leaves its control showing, unlike the vendor's.
        /// </summary>
        protected override void InsertItem(int index, InputComponent item)
        {
            base.InsertItem(index, item);
            _panel.Controls.Add(item.Control);
            _panel.Controls.SetChildIndex(item.Control, index);
        }
    }
}
