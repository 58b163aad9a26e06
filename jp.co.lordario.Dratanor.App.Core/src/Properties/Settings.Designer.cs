namespace jp.co.lordario.Dratanor.App.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.service-host.example/WebService/Yochi/UserSettingService.asmx")]
        public string jp_co_lordario_Dratanor_App_Core_ws_Yochi_UserSetting_UserSettingService {
            get {
                return ((string)(this["jp_co_lordario_Dratanor_App_Core_ws_Yochi_UserSetting_UserSettingService"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WindowMaxAtStart {
            get {
                return ((bool)(this["WindowMaxAtStart"]));
            }
            set {
                this["WindowMaxAtStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size WindowSizeAtStart {
            get {
                return ((global::System.Drawing.Size)(this["WindowSizeAtStart"]));
            }
            set {
                this["WindowSizeAtStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point BrowserWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["BrowserWindowLocation"]));
            }
            set {
                this["BrowserWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("792, 566")]
        public global::System.Drawing.Size BrowserWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["BrowserWindowSize"]));
            }
            set {
                this["BrowserWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan NotifyIconBalloonTipTime {
            get {
                return ((global::System.TimeSpan)(this["NotifyIconBalloonTipTime"]));
            }
            set {
                this["NotifyIconBalloonTipTime"] = value;
            }
        }
    }
}
