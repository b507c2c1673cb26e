// Stand-in for the vendor's C1.Win.C1InputPanel.BreakType: what follows an input panel item.
namespace C1.Win.C1InputPanel
{
    public enum BreakType { None, Row, Column, Group }
}
