using System.Configuration;

namespace ZaltaRio.Properties
{
    /// <summary>
    /// The register's settings, read from the program's config (applicationSettings/ZaltaRio.Properties.Settings).
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting, DefaultSettingValue("1")]
        public string Kasa => (string)this[nameof(Kasa)];

        [ApplicationScopedSetting, DefaultSettingValue("1")]
        public string Objekat => (string)this[nameof(Objekat)];

        [ApplicationScopedSetting, DefaultSettingValue("1")]
        public string Operater => (string)this[nameof(Operater)];

        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string OperaterCode => (string)this[nameof(OperaterCode)];

        [ApplicationScopedSetting, DefaultSettingValue("Kasir 1")]
        public string OperaterName => (string)this[nameof(OperaterName)];

        /// <summary>Fiscal printer type, a name of ZaltaRio.FP.Opcije.TipFpEnum.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("Test")]
        public string TipFp => (string)this[nameof(TipFp)];

        [ApplicationScopedSetting, DefaultSettingValue("COM2")]
        public string PortName => (string)this[nameof(PortName)];

        [ApplicationScopedSetting, DefaultSettingValue("19200")]
        public int BoudRate => (int)this[nameof(BoudRate)];

        [ApplicationScopedSetting, DefaultSettingValue(".")]
        public string ArhivaDirectory => (string)this[nameof(ArhivaDirectory)];

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool ZaliheDozvoliMinus => (bool)this[nameof(ZaliheDozvoliMinus)];

        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool StornoStavkeSlanjeNaFP => (bool)this[nameof(StornoStavkeSlanjeNaFP)];

        /// <summary>Base address of the LimoExpress web API.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string LimoExpressUrl => (string)this[nameof(LimoExpressUrl)];
    }
}
