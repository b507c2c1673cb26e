// Stand-in for the vendor's C1.Win.C1InputPanel.C1InputPanel: a panel that lays out its items in rows
// (an item's Break starts a new row) and binds them to a data source.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class C1InputPanel : FlowLayoutPanel, ISupportInitialize
    {
        object _itemsSource;
        readonly ToolTip _tips = new ToolTip();

        public C1InputPanel()
        {
            Items = new InputComponentCollection(this);
            AutoScroll = true;
            BorderStyle = BorderStyle.FixedSingle;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InputComponentCollection Items { get; }
        public object DataSource { get; set; }
        public VisualStyle VisualStyle { get; set; }

        /// <summary>Binds the items that were bound to the panel's source to dataSource instead.</summary>
        public void SetDataBinding(object dataSource, string dataMember, bool holdFields)
        {
            DataSource = dataSource;
            foreach (var i in Items)
                if (_itemsSource != null && ReferenceEquals(i.BindingSourceObject, _itemsSource)) i.Attach(dataSource);
        }

        public void BeginInit() { }

        public void EndInit()
        {
            _itemsSource = DataSource;
            foreach (var i in Items)
            {
                i.BindingContext = BindingContext;
                i.Attach(null);
                if (i is InputGroupHeader) i.Width = ClientSize.Width - 10;
                SetFlowBreak(i.Control, i.Break != BreakType.None);
                if (!string.IsNullOrEmpty(i.ToolTipText)) _tips.SetToolTip(i.Control, i.ToolTipText);
            }
        }
    }
}
