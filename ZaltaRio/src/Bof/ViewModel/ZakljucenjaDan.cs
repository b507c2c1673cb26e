/*
 * Wraps a single Zakljucenja instance in a settable property, which stays null until assigned.
 */
using ZaltaRio.Prenos.Data;

namespace ZaltaRio.Bof.ViewModel
{
    public class ZakljucenjaDan
    {
        public Zakljucenja Zakljucenja { get; set; }
    }
}
