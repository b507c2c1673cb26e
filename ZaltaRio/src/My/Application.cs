namespace ZaltaRio.My
{
    /// <summary>The program's folders.</summary>
    public static class Application
    {
        /// <summary>Folder for the register's logs and archives (setting ArhivaDirectory).</summary>
        public static string ArhivaDirectory => Properties.Settings.Default.ArhivaDirectory;
    }
}
