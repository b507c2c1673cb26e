// Stand-in for the vendor's C1.Win.C1InputPanel.InputComponent: one item of a C1InputPanel, shown by a
// WinForms control. Its value ("BoundValue") follows the current row of the source its binding names and
// is written back to it when the user changes it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public abstract class InputComponent : Component, IBindableComponent
    {
        ControlBindingsCollection _bindings;
        BindingContext _context;
        object _source;
        bool _reading;

        protected InputComponent(Control control, BreakType defaultBreak)
        {
            Control = control;
            Break = defaultBreak;
        }

        /// <summary>The control that shows the item on the panel.</summary>
        public Control Control { get; }
        public string Name { get { return Control.Name; } set { Control.Name = value; } }
        public virtual string Text { get { return Control.Text; } set { Control.Text = value; } }
        public int Width { get { return Control.Width; } set { Control.Width = value; } }
        public int Height { get { return Control.Height; } set { Control.Height = value; } }
        public bool Enabled { get { return Control.Enabled; } set { Control.Enabled = value; } }
        public bool Visible { get { return Control.Visible; } set { Control.Visible = value; } }
        public bool TabStop { get { return Control.TabStop; } set { Control.TabStop = value; } }
        public Padding Padding { get { return Control.Margin; } set { Control.Margin = value; } }
        public BreakType Break { get; set; }
        public string ToolTipText { get; set; }
        public virtual Image Image { get; set; }

        /// <summary>The value the item's binding reads and writes.</summary>
        [Browsable(false)]
        public virtual object BoundValue { get; set; }

        public ControlBindingsCollection DataBindings => _bindings ?? (_bindings = new ControlBindingsCollection(this));
        public BindingContext BindingContext { get { return _context; } set { _context = value; } }

        /// <summary>Follows the source of the item's binding; replace, when given, stands for that source.</summary>
        internal void Attach(object replace)
        {
            if (DataBindings.Count == 0) return;
            if (_source is BindingSource old)
            {
                old.CurrentChanged -= Read;
                old.ListChanged -= Read;
            }
            _source = replace ?? DataBindings[0].DataSource;
            if (_source is BindingSource bs)
            {
                bs.CurrentChanged += Read;
                bs.ListChanged += Read;
            }
            Read(this, EventArgs.Empty);
        }

        internal object BindingSourceObject => DataBindings.Count == 0 ? null : DataBindings[0].DataSource;

        object Current
        {
            get
            {
                if (_source is BindingSource bs) return bs.Count > 0 && bs.Position >= 0 ? bs.Current : null;
                return _source;
            }
        }

        PropertyDescriptor Property(object item)
        {
            return item == null ? null : TypeDescriptor.GetProperties(item).Find(DataBindings[0].BindingMemberInfo.BindingField, true);
        }

        void Read(object sender, EventArgs e)
        {
            var item = Current;
            var p = Property(item);
            _reading = true;
            try { BoundValue = p?.GetValue(item); }
            finally { _reading = false; }
        }

        /// <summary>Called by the items when the user changed the value: writes it to the current row.</summary>
        protected void Changed()
        {
            if (_reading || DataBindings.Count == 0) return;
            var item = Current;
            var p = Property(item);
            if (p == null || p.IsReadOnly) return;
            var v = BoundValue;
            var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (v == null || v is DBNull || (v is string s && s.Length == 0 && t != typeof(string)))
                v = null;
            else if (!t.IsInstanceOfType(v))
                v = Convert.ChangeType(v, t);
            p.SetValue(item, v);
        }
    }
}
