using System.Configuration;

namespace Quatevia.Lotas.Properties
{
    /// <summary>
    /// Réglages utilisateur du programme, rechargés au démarrage et enregistrés à la fermeture
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes reads and writes of this one shared instance thread-safe, and all
        /// code reaches it through Default.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// This is user-scoped, so each user keeps their own value, which is empty until set.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FINESS
        {
            get { return (string)this["FINESS"]; }
            set { this["FINESS"] = value; }
        }

        /// <summary>
        /// A new user starts at 1, because the string default is converted to int.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int Statut
        {
            get { return (int)this["Statut"]; }
            set { this["Statut"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseDefaultDir
        {
            get { return (bool)this["UseDefaultDir"]; }
            set { this["UseDefaultDir"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepSauvAnonymiser
        {
            get { return (string)this["RepSauvAnonymiser"]; }
            set { this["RepSauvAnonymiser"] = value; }
        }
    }
}
