using ZaltaRio.Prenos;

namespace ZaltaRio
{
    /// <summary>Progress of a long job (printing a receipt): the transfer library's progress arguments.</summary>
    public delegate void PrenosEventHandler(object sender, PrenosProgressCancelEventArgs e);
}
