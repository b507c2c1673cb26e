// Stand-in for the maker's Norvovik.Util.Forme.Lokalizacija (not available): local captions for the data
// navigators, and finding a row by the value of a chosen field.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1InputPanel;

namespace Norvovik.Util.Forme
{
    public static class Lokalizacija
    {
        public static void PrevediNavigator(InputDataNavigator nav)
        {
            nav.MoveFirstToolTip = "Prvi";
            nav.MovePreviousToolTip = "Prethodni";
            nav.MoveNextToolTip = "Sljedeći";
            nav.MoveLastToolTip = "Posljednji";
            nav.AddNewToolTip = "Dodaj novi";
            nav.DeleteToolTip = "Obriši";
            nav.ApplyToolTip = "Primijeni izmjene";
            nav.CancelToolTip = "Poništi izmjene";
            nav.ReloadToolTip = "Osvježi podatke";
            nav.SaveToolTip = "Snimi podatke";
        }

        /// <summary>Fills the field list with the fields of the navigator's rows, once.</summary>
        public static void FindIni(InputDataNavigator nav, InputComboBox polja)
        {
            if (polja.Items.Count > 0 || !(nav.DataSource is BindingSource bs)) return;
            foreach (PropertyDescriptor p in bs.GetItemProperties(null))
                if (p.PropertyType == typeof(string) || p.PropertyType.IsValueType) polja.Items.Add(p.Name);
            if (polja.Items.Count > 0) polja.SelectedIndex = 0;
        }

        /// <summary>Moves the navigator to the first row whose field starts with the value (case ignored).</summary>
        public static bool Find(InputDataNavigator nav, string polje, string vrednost)
        {
            if (!(nav.DataSource is BindingSource bs) || string.IsNullOrEmpty(polje)) return false;
            var p = bs.GetItemProperties(null).Find(polje, true);
            if (p == null) return false;
            for (int i = 0; i < bs.Count; i++)
            {
                var v = Convert.ToString(p.GetValue(bs[i]));
                if (v.StartsWith(vrednost ?? "", StringComparison.CurrentCultureIgnoreCase))
                {
                    bs.Position = i;
                    return true;
                }
            }
            return false;
        }
    }
}
