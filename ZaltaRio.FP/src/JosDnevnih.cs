namespace ZaltaRio.FP
{
    /// <summary>
    /// Klasa koja predstavlja broj preostalih reset-a Fiskalne jedinice
    /// </summary>
    public class JosDnevnih
    {
        /// <summary>
        /// Ukupan broj reset-a
        /// </summary>
        public string Logical;
        /// <summary>
        /// Preostali broj reset-a
        /// </summary>
        public string Psihical;

    }
}
