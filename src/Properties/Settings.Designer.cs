namespace SNEStuff.Properties
{
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AddressMode
        {
            get { return ((int)(this["AddressMode"])); }
            set { this["AddressMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AddressFormat
        {
            get { return ((bool)(this["AddressFormat"])); }
            set { this["AddressFormat"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AddressHeader
        {
            get { return ((bool)(this["AddressHeader"])); }
            set { this["AddressHeader"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PCAddress
        {
            get { return ((int)(this["PCAddress"])); }
            set { this["PCAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PCColor
        {
            get { return ((int)(this["PCColor"])); }
            set { this["PCColor"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ExpandBackup
        {
            get { return ((bool)(this["ExpandBackup"])); }
            set { this["ExpandBackup"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ExpandIndex
        {
            get { return ((int)(this["ExpandIndex"])); }
            set { this["ExpandIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IPSbackup
        {
            get { return ((bool)(this["IPSbackup"])); }
            set { this["IPSbackup"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ASMBackup
        {
            get { return ((bool)(this["ASMBackup"])); }
            set { this["ASMBackup"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoFormatIPS
        {
            get { return ((bool)(this["AutoFormatIPS"])); }
            set { this["AutoFormatIPS"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NeverFormatIPS
        {
            get { return ((bool)(this["NeverFormatIPS"])); }
            set { this["NeverFormatIPS"] = value; }
        }
    }
}
