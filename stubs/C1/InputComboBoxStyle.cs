// Stand-in for the vendor's C1.Win.C1InputPanel.InputComboBoxStyle.
namespace C1.Win.C1InputPanel
{
    public enum InputComboBoxStyle { DropDown, DropDownList }
}
