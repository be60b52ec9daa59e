using System.Configuration;
using System.Collections.Specialized;

namespace SELTEZA.Paineis.Properties
{
    /// <summary>
    /// The program's settings: the user's (language, last folder, recent projects) are saved by
    /// Save(); the others are the editor's fixed limits.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());
        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int Language { get { return (int)this["Language"]; } set { this["Language"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LastPath { get { return (string)this["LastPath"]; } set { this["LastPath"] = value; } }

        [UserScopedSetting]
        public StringCollection RecentProjects { get { return (StringCollection)this["RecentProjects"]; } set { this["RecentProjects"] = value; } }

        [ApplicationScopedSetting, DefaultSettingValue("Arial")]
        public string DefaultFontName { get { return (string)this["DefaultFontName"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("5")]
        public int DefaultDelay { get { return (int)this["DefaultDelay"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("32")]
        public int maxBitmapHeight { get { return (int)this["maxBitmapHeight"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("2048")]
        public int maxBitmapWidth { get { return (int)this["maxBitmapWidth"]; } }

        /// <summary>Largest image file accepted, in bytes.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("1048576")]
        public int maxImageSize { get { return (int)this["maxImageSize"]; } }

        /// <summary>Font size (pixels) from which sizes step by two, regular and bold.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("8")]
        public int minFontBoldSize { get { return (int)this["minFontBoldSize"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("6")]
        public int minFontSize { get { return (int)this["minFontSize"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("6")]
        public int minLineHeight { get { return (int)this["minLineHeight"]; } }

        /// <summary>Smallest size of a non-Latin message: minFontSize plus minFontBoldSize.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("14")]
        public int minMsgFontSize { get { return (int)this["minMsgFontSize"]; } }

        [ApplicationScopedSetting, DefaultSettingValue("1")]
        public int minSpacing { get { return (int)this["minSpacing"]; } }
    }
}
