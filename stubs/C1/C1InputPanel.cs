// Stand-in for the vendor's C1.Win.C1InputPanel.C1InputPanel: a panel that lays out its items in rows (an item's
// Break ends the row; a Column break starts a new column under the group's header) and binds them to a data source.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class C1InputPanel : Panel, ISupportInitialize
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
                if (!string.IsNullOrEmpty(i.ToolTipText)) _tips.SetToolTip(i.Control, i.ToolTipText);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Point start = AutoScrollPosition;
            int top = start.Y + 3, column = start.X + 3, x = column, y = top, rowHeight = 0, right = column;
            foreach (var i in Items)
            {
                var c = i.Control;
                c.Location = new Point(x + c.Margin.Left, y + c.Margin.Top);
                x += c.Margin.Horizontal + c.Width;
                rowHeight = Math.Max(rowHeight, c.Margin.Vertical + c.Height);
                if (i is InputGroupHeader)
                {
                    // a header spans the panel; the columns start below it
                    x = column;
                    top = y += rowHeight;
                    rowHeight = 0;
                    continue;
                }
                right = Math.Max(right, x);
                if (i.Break == BreakType.Column)
                {
                    column = x = right;
                    y = top;
                    rowHeight = 0;
                }
                else if (i.Break != BreakType.None)
                {
                    x = column;
                    y += rowHeight;
                    rowHeight = 0;
                }
            }
        }
    }
}
