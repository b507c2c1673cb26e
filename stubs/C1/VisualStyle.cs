// Stand-in for the vendor's C1.Win.C1InputPanel.VisualStyle: the panel's look.
namespace C1.Win.C1InputPanel
{
    public enum VisualStyle { Custom, System, Office2007Blue, Office2007Black, Office2007Silver, Office2010Blue, Office2010Black, Office2010Silver, Windows7 }
}
