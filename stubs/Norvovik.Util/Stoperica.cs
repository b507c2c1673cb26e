// Stand-in for Norvovik.Util.Stoperica of the maker's library: a stopwatch started when created.
using System.Diagnostics;

namespace Norvovik.Util
{
    public class Stoperica
    {
        private readonly Stopwatch _sat = Stopwatch.StartNew();

        /// <summary>Seconds since the stopwatch was created.</summary>
        public double Sekundi => _sat.Elapsed.TotalSeconds;

        /// <summary>The elapsed seconds as text, e.g. "1,234 sec".</summary>
        public string GetSekundi() => string.Format("{0:n3} sec", Sekundi);
    }
}
