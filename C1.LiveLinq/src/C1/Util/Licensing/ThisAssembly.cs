/*
 * Holds the assembly title, description and version strings as constants; the attributes hide
 * AssemblyNames from designers and code completion.
 */
namespace C1.Util.Licensing
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    internal static class AssemblyNames
    {
        public const string Title = "C1.LiveLinq";
        public const string Desc = "LiveLinq for .NET";
    }

    internal static class VersionConst
    {
        private const string _majorMinor = "4.8";
        private const string _build = ".20233.631";
        /// <summary>
        /// VerString and VersionStr hold identical text, equal to _majorMinor followed by _build.
        /// </summary>
        internal const string VerString = "4.8.20233.631";
        internal const string VersionStr = "4.8.20233.631";
    }
}
