namespace Selnotec.www.Rules.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/Bank.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string www_Rules_SelnotecXml_Banks_Bank {
            get {
                return ((string)(this["www_Rules_SelnotecXml_Banks_Bank"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/card.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string www_Rules_SelnotecXml_Cards_Card {
            get {
                return ((string)(this["www_Rules_SelnotecXml_Cards_Card"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/CNCVIPCard.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string www_Rules_SelnotecXml_CNCVIPCard_CNCVIPCard {
            get {
                return ((string)(this["www_Rules_SelnotecXml_CNCVIPCard_CNCVIPCard"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://sp.selnotec.com/MobileMsg.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string www_Rules_SelnotecXml_Sp_Msg_MobileMsg {
            get {
                return ((string)(this["www_Rules_SelnotecXml_Sp_Msg_MobileMsg"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/users.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string www_Rules_SelnotecXml_Users_Users {
            get {
                return ((string)(this["www_Rules_SelnotecXml_Users_Users"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/GiveGift.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_GiveGift_GiveGift {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_GiveGift_GiveGift"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xmlapp.selnotec.com/AwardsService.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_Awards_AwardsService {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_Awards_AwardsService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xmlapp.selnotec.com/MemberService.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_Member_MemberService {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_Member_MemberService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://click.selnotec.com/Service/Relation.asmx")]
        public string www_Rules_UnionRelation_Relation {
            get {
                return ((string)(this["www_Rules_UnionRelation_Relation"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://sp.selnotec.com/MobileMsg.asmx")]
        public string Selnotec_www_Rules_SelnotecXml_Sp_Msg_MobileMsg {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_Sp_Msg_MobileMsg"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xml.selnotec.com/GiveGift.asmx")]
        public string Selnotec_www_Rules_SelnotecXml_GiveGif_GiveGift {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_GiveGif_GiveGift"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xmlapp.selnotec.com/Msg.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_AsyncMsg_Msg {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_AsyncMsg_Msg"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xmlapp.selnotec.com/CommonMail.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_CommonMail_CommonMail {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_CommonMail_CommonMail"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://jf.sdo.com/ExchangeScore/exchangeservice.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_com_sdo_jf_ExchangeService {
            get {
                return ((string)(this["Selnotec_www_Rules_com_sdo_jf_ExchangeService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10/jf24/ExchangeScore/exchangeservice.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_WebReference_ExchangeService {
            get {
                return ((string)(this["Selnotec_www_Rules_WebReference_ExchangeService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://xmlapp.selnotec.com/MsgWeb.asmx")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Selnotec_www_Rules_SelnotecXml_AsyncMsgWeb_MsgWeb {
            get {
                return ((string)(this["Selnotec_www_Rules_SelnotecXml_AsyncMsgWeb_MsgWeb"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://search.shop.example/SearchService.svc")]
        public string Selnotec_www_Rules_SearchWCFService_SearchService {
            get {
                return ((string)(this["Selnotec_www_Rules_SearchWCFService_SearchService"]));
            }
        }
    }
}
