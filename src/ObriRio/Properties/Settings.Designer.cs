namespace ObriRio.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.8.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("280")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double GameBannerHeight {
            get {
                return ((double)(this["GameBannerHeight"]));
            }
            set {
                this["GameBannerHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("140")]
        public double ActiveDevicesHeight {
            get {
                return ((double)(this["ActiveDevicesHeight"]));
            }
            set {
                this["ActiveDevicesHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SeparatorHeightSet {
            get {
                return ((bool)(this["SeparatorHeightSet"]));
            }
            set {
                this["SeparatorHeightSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WheelBaseIsExpanded {
            get {
                return ((bool)(this["WheelBaseIsExpanded"]));
            }
            set {
                this["WheelBaseIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SteeringWheelIsExpanded {
            get {
                return ((bool)(this["SteeringWheelIsExpanded"]));
            }
            set {
                this["SteeringWheelIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PedalIsExpanded {
            get {
                return ((bool)(this["PedalIsExpanded"]));
            }
            set {
                this["PedalIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DampingOverlayIsExpanded {
            get {
                return ((bool)(this["DampingOverlayIsExpanded"]));
            }
            set {
                this["DampingOverlayIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VibrationSteeringWheelIsExpanded {
            get {
                return ((bool)(this["VibrationSteeringWheelIsExpanded"]));
            }
            set {
                this["VibrationSteeringWheelIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VibrationPedalBrakeIsExpanded {
            get {
                return ((bool)(this["VibrationPedalBrakeIsExpanded"]));
            }
            set {
                this["VibrationPedalBrakeIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VibrationPedalThrottleIsExpanded {
            get {
                return ((bool)(this["VibrationPedalThrottleIsExpanded"]));
            }
            set {
                this["VibrationPedalThrottleIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItmWheelBaseIsExpanded {
            get {
                return ((bool)(this["ItmWheelBaseIsExpanded"]));
            }
            set {
                this["ItmWheelBaseIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItmSteeringWheelIsExpanded {
            get {
                return ((bool)(this["ItmSteeringWheelIsExpanded"]));
            }
            set {
                this["ItmSteeringWheelIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItmSmallOledIsExpanded {
            get {
                return ((bool)(this["ItmSmallOledIsExpanded"]));
            }
            set {
                this["ItmSmallOledIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayTelemetryDataListIsExpanded {
            get {
                return ((bool)(this["DisplayTelemetryDataListIsExpanded"]));
            }
            set {
                this["DisplayTelemetryDataListIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RevLedsTelemetryDataListIsExpanded {
            get {
                return ((bool)(this["RevLedsTelemetryDataListIsExpanded"]));
            }
            set {
                this["RevLedsTelemetryDataListIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FlagLedsTelemetryDataListIsExpanded {
            get {
                return ((bool)(this["FlagLedsTelemetryDataListIsExpanded"]));
            }
            set {
                this["FlagLedsTelemetryDataListIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RevLedsIsExpanded {
            get {
                return ((bool)(this["RevLedsIsExpanded"]));
            }
            set {
                this["RevLedsIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItmBentleyIsExpanded {
            get {
                return ((bool)(this["ItmBentleyIsExpanded"]));
            }
            set {
                this["ItmBentleyIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItmGtswxIsExpanded {
            get {
                return ((bool)(this["ItmGtswxIsExpanded"]));
            }
            set {
                this["ItmGtswxIsExpanded"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MomoMode {
            get {
                return ((bool)(this["MomoMode"]));
            }
            set {
                this["MomoMode"] = value;
            }
        }
    }
}
