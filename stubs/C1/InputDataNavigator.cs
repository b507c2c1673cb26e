// Stand-in for the vendor's C1.Win.C1InputPanel.InputDataNavigator: buttons that move through, add, delete,
// apply, cancel, reload and save the rows of a BindingSource, with the position between them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputDataNavigator : InputComponent
    {
        readonly ToolTip _tips = new ToolTip();
        readonly Button _first, _previous, _next, _last, _addNew, _delete, _apply, _cancel, _reload, _save;
        readonly Label _position = new Label { AutoSize = false, Width = 50, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
        BindingSource _source;

        public InputDataNavigator() : base(new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false }, BreakType.Row)
        {
            _first = Add("|<", () => _source.MoveFirst());
            _previous = Add("<", () => _source.MovePrevious());
            Control.Controls.Add(_position);
            _next = Add(">", () => _source.MoveNext());
            _last = Add(">|", () => _source.MoveLast());
            _addNew = Add("+", () => _source.AddNew());
            _delete = Add("x", () => { if (_source.Count > 0) _source.RemoveCurrent(); });
            _apply = Add("ok", () => _source.EndEdit());
            _cancel = Add("c", () => _source.CancelEdit());
            _reload = Add("r", () => _source.ResetBindings(false));
            _save = Add("S", () => { _source.EndEdit(); SaveData?.Invoke(this, EventArgs.Empty); });
            _save.Visible = false;
        }

        /// <summary>Raised by the save button, after the current row's edit is ended.</summary>
        public event EventHandler SaveData;

        public object DataSource
        {
            get { return _source; }
            set
            {
                if (_source != null) _source.ListChanged -= ShowPosition;
                if (_source != null) _source.PositionChanged -= ShowPosition;
                // Any other source leaves this navigator unbound, with its buttons doing nothing
                // and the position blank; the vendor's navigator also binds DataTable and other
                // list sources.
                _source = value as BindingSource;
                if (_source != null) _source.ListChanged += ShowPosition;
                if (_source != null) _source.PositionChanged += ShowPosition;
                ShowPosition(this, EventArgs.Empty);
            }
        }

        public bool ShowSaveButton { get { return _save.Visible; } set { _save.Visible = value; } }

        public Image MoveFirstImage { get { return _first.Image; } set { _first.Image = value; } }
        public Image MovePreviousImage { get { return _previous.Image; } set { _previous.Image = value; } }
        public Image MoveNextImage { get { return _next.Image; } set { _next.Image = value; } }
        public Image MoveLastImage { get { return _last.Image; } set { _last.Image = value; } }
        public Image AddNewImage { get { return _addNew.Image; } set { _addNew.Image = value; } }
        public Image DeleteImage { get { return _delete.Image; } set { _delete.Image = value; } }
        public Image ApplyImage { get { return _apply.Image; } set { _apply.Image = value; } }
        public Image CancelImage { get { return _cancel.Image; } set { _cancel.Image = value; } }
        public Image ReloadImage { get { return _reload.Image; } set { _reload.Image = value; } }
        public Image SaveImage { get { return _save.Image; } set { _save.Image = value; } }

        public string MoveFirstToolTip { get { return Tip(_first); } set { Tip(_first, value); } }
        public string MovePreviousToolTip { get { return Tip(_previous); } set { Tip(_previous, value); } }
        public string MoveNextToolTip { get { return Tip(_next); } set { Tip(_next, value); } }
        public string MoveLastToolTip { get { return Tip(_last); } set { Tip(_last, value); } }
        public string AddNewToolTip { get { return Tip(_addNew); } set { Tip(_addNew, value); } }
        public string DeleteToolTip { get { return Tip(_delete); } set { Tip(_delete, value); } }
        public string ApplyToolTip { get { return Tip(_apply); } set { Tip(_apply, value); } }
        public string CancelToolTip { get { return Tip(_cancel); } set { Tip(_cancel, value); } }
        public string ReloadToolTip { get { return Tip(_reload); } set { Tip(_reload, value); } }
        public string SaveToolTip { get { return Tip(_save); } set { Tip(_save, value); } }

        Button Add(string text, Action action)
        {
            var b = new Button { Text = text, Width = 24, Height = 24, Margin = new Padding(0), TextImageRelation = TextImageRelation.Overlay };
            b.Click += (s, e) => { if (_source != null) action(); };
            Control.Controls.Add(b);
            return b;
        }

        string Tip(Button b) => _tips.GetToolTip(b);

        void Tip(Button b, string text) => _tips.SetToolTip(b, text);

        void ShowPosition(object sender, EventArgs e)
        {
            _position.Text = _source == null ? "" : (_source.Position + 1) + " / " + _source.Count;
        }
    }
}
