using System.ComponentModel;

namespace ZaltaRio.Prenos
{
    public enum ProgresAkcija { Azuriranje, Zavrseno }

    /// <summary>Progress of a transfer: Value of Max items done.</summary>
    public class PrenosProgressCancelEventArgs : CancelEventArgs
    {
        public PrenosProgressCancelEventArgs(ProgresAkcija akcija) { Akcija = akcija; }

        public ProgresAkcija Akcija { get; set; }
        public int Max { get; set; }
        public int Value { get; set; }
    }

    /// <summary>A table finished: how many rows were new or changed.</summary>
    public class PrenosTabelaEventArgs : System.EventArgs
    {
        public string Tabela { get; set; }
        public int BrojNovihZapisa { get; set; }
        public int BrojMenjanihZapisa { get; set; }
        public int BrojMenjanihBarkodova { get; set; }
        public int BrojMenjanihNaziva { get; set; }
        public int BrojMenjanihTarifa { get; set; }
    }
}
