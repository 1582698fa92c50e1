/*
 * Exposes the program's configuration as typed, read-only properties over .NET's
 * ApplicationSettingsBase. Each getter looks up its own name in the base indexer. The indexer
 * loads values through LocalFileSettingsProvider from the applicationSettings section of the
 * config file, and falls back to the DefaultSettingValue text when an entry is absent. All callers
 * share the single instance returned by Default, so values are loaded once and then reused. Every
 * setting is application-scoped and the class defines only getters, so a value is changed by
 * editing the config file, not from code.
 */
namespace MerchantPOS.Properties
{
    /// <summary>
    /// Configuracion de la aplicacion (seccion applicationSettings del app.config).
    /// </summary>
    [global::System.Configuration.SettingsProvider(typeof(global::System.Configuration.LocalFileSettingsProvider))]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the instance as synchronized so that concurrent reads through the
        /// base indexer are serialized. As a static field initializer, this runs once, when the
        /// class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The one shared instance. Read settings through it rather than constructing Settings, so
        /// every caller sees the same loaded values.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The indexer key must match the property name exactly. A key with no declared setting
        /// throws SettingsPropertyNotFoundException instead of yielding the default. The value
        /// comes back as an object already converted to the property type, so the getter only
        /// unboxes it.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ActivarTrazas
        {
            get { return (bool)this["ActivarTrazas"]; }
        }

        /// <summary>
        /// Kept as a string, so the two-character default keeps its leading zero; an int setting
        /// would turn it into 0. ForzarEnLinea and TipoTransaccionEMV follow the same rule.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("00")]
        public string DebugControl
        {
            get { return (string)this["DebugControl"]; }
        }

        /// <summary>
        /// Typed as string although the default is a digit, so it is compared as text: "1" and "01"
        /// are different values.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public string DispositivoLectura
        {
            get { return (string)this["DispositivoLectura"]; }
        }

        /// <summary>
        /// The DefaultSettingValue text is converted to bool the same way a config entry would be,
        /// giving false when no entry exists.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool Fallback
        {
            get { return (bool)this["Fallback"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("01")]
        public string ForzarEnLinea
        {
            get { return (string)this["ForzarEnLinea"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public string IndiceMasterKey
        {
            get { return (string)this["IndiceMasterKey"]; }
        }

        /// <summary>
        /// Declared int, so the config entry must hold a whole number. The default is the number
        /// 10, not the text.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("10")]
        public int MaxTarget
        {
            get { return (int)this["MaxTarget"]; }
        }

        /// <summary>
        /// Default model name, used as plain text. Changing it means editing the config entry,
        /// since the getter has no setter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Vx820")]
        public string ModeloPinPad
        {
            get { return (string)this["ModeloPinPad"]; }
        }

        /// <summary>
        /// The name is used as spelled. The attribute-free indexer key, the property and the config
        /// entry must all share this exact spelling, or the lookup fails.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string ModoLecura
        {
            get { return (string)this["ModoLecura"]; }
        }

        /// <summary>
        /// Op1b0 to Op1b7 are eight independent one-character strings, each read from its own
        /// config entry. All default to "0" except Op1b7, which defaults to "1".
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b0
        {
            get { return (string)this["Op1b0"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b1
        {
            get { return (string)this["Op1b1"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b2
        {
            get { return (string)this["Op1b2"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b3
        {
            get { return (string)this["Op1b3"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b4
        {
            get { return (string)this["Op1b4"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b5
        {
            get { return (string)this["Op1b5"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op1b6
        {
            get { return (string)this["Op1b6"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public string Op1b7
        {
            get { return (string)this["Op1b7"]; }
        }

        /// <summary>
        /// Op2b0 and Op2b1 both default to "0", and OpVb0 and OpVb1 below default to "1" and "0".
        /// Like the Op1 group, each is a separate string entry.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op2b0
        {
            get { return (string)this["Op2b0"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string Op2b1
        {
            get { return (string)this["Op2b1"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public string OpVb0
        {
            get { return (string)this["OpVb0"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("0")]
        public string OpVb1
        {
            get { return (string)this["OpVb1"]; }
        }

        /// <summary>
        /// The int default 5 here and the 12 of UltimosDigitos are parsed from their attribute text
        /// when no config entry overrides them.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("5")]
        public int PrimerosDigitos
        {
            get { return (int)this["PrimerosDigitos"]; }
        }

        /// <summary>
        /// The default is a Unix device path held as text. An entry in the config file replaces it
        /// entirely.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("/dev/ttyACM0")]
        public string PuertoUnix
        {
            get { return (string)this["PuertoUnix"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool Solicitud_CargaPk
        {
            get { return (bool)this["Solicitud_CargaPk"]; }
        }

        /// <summary>
        /// Target, TimeoutFallback, TimeoutToCapture and TimeoutWaitInsertCard are ints defaulting
        /// to 30, 30, 60 and 60. The code here gives them no unit.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("30")]
        public int Target
        {
            get { return (int)this["Target"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("30")]
        public int TimeoutFallback
        {
            get { return (int)this["TimeoutFallback"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("60")]
        public int TimeoutToCapture
        {
            get { return (int)this["TimeoutToCapture"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("60")]
        public int TimeoutWaitInsertCard
        {
            get { return (int)this["TimeoutWaitInsertCard"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("00")]
        public string TipoTransaccionEMV
        {
            get { return (string)this["TipoTransaccionEMV"]; }
        }

        /// <summary>
        /// Int default 12, read the same way as PrimerosDigitos.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("12")]
        public int UltimosDigitos
        {
            get { return (int)this["UltimosDigitos"]; }
        }

        /// <summary>
        /// The built-in address is used only when the config file has no entry with this name.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("https://api.pasarela.example/pos")]
        public string UrlSolvaTia
        {
            get { return (string)this["UrlSolvaTia"]; }
        }

        /// <summary>
        /// The lower-case name is still the lookup key and must match the config entry exactly.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool flagDetalle
        {
            get { return (bool)this["flagDetalle"]; }
        }

        /// <summary>
        /// The defaults "ICA" here and "E0B" in idInicioVx are the same three-character command
        /// codes that the simulated Ingenico and Verifone PinPads answer with a card reading.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("ICA")]
        public string idInicioIg
        {
            get { return (string)this["idInicioIg"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("E0B")]
        public string idInicioVx
        {
            get { return (string)this["idInicioVx"]; }
        }

        /// <summary>
        /// Each device id is a single string setting: the &amp; is part of the value, not a
        /// separator between two settings.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("VID_0B00&PID_0070")]
        public string idIpp320
        {
            get { return (string)this["idIpp320"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("VID_11CA&PID_0210")]
        public string idVx810
        {
            get { return (string)this["idVx810"]; }
        }

        /// <summary>
        /// The last setting; a new setting needs its own attribute pair and a getter whose indexer
        /// key equals the property name.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("VID_11CA&PID_0220")]
        public string idVx820
        {
            get { return (string)this["idVx820"]; }
        }
    }
}
