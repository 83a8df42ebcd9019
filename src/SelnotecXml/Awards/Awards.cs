using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;
namespace Selnotec.www.Rules.SelnotecXml.Awards {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public class Awards {
        
        private string productCodeField;
        
        private string productNameField;
        
        private int pointsField;
        
        private int isCancelField;
        
        private System.DateTime beginTimeField;
        
        private System.DateTime endTimeField;
        
        private string imgField;
        
        private double vPriceField;
        
        private double priceField;
        
        private string sizesField;

        /// <remarks/>
        public string ProductCode
        {
            get
            {
                return this.productCodeField;
            }
            set
            {
                this.productCodeField = value;
            }
        }

        /// <remarks/>
        public string ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }

        /// <remarks/>
        public int Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }

        /// <remarks/>
        public int IsCancel
        {
            get
            {
                return this.isCancelField;
            }
            set
            {
                this.isCancelField = value;
            }
        }

        /// <remarks/>
        public System.DateTime BeginTime
        {
            get
            {
                return this.beginTimeField;
            }
            set
            {
                this.beginTimeField = value;
            }
        }

        /// <remarks/>
        public System.DateTime EndTime
        {
            get
            {
                return this.endTimeField;
            }
            set
            {
                this.endTimeField = value;
            }
        }

        /// <remarks/>
        public string Img
        {
            get
            {
                return this.imgField;
            }
            set
            {
                this.imgField = value;
            }
        }

        /// <remarks/>
        public double VPrice
        {
            get
            {
                return this.vPriceField;
            }
            set
            {
                this.vPriceField = value;
            }
        }

        /// <remarks/>
        public double Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        /// <remarks/>
        public string Sizes
        {
            get
            {
                return this.sizesField;
            }
            set
            {
                this.sizesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.selnotec.com/")]
    public class ChangedAward {
        
        private int autoIDField;
        
        private int userIDField;
        
        private string productCodeField;
        
        private string productNameField;
        
        private string sizesField;
        
        private string uNitField;
        
        private int amountField;
        
        private int pointsField;
        
        private int statusField;
        
        private long formCodeField;
        
        private System.DateTime changeTimeField;
        
        /// <remarks/>
        public int AutoID
        {
            get
            {
                return this.autoIDField;
            }
            set
            {
                this.autoIDField = value;
            }
        }
        
        /// <remarks/>
        public int UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }
        
        /// <remarks/>
        public string ProductCode
        {
            get
            {
                return this.productCodeField;
            }
            set
            {
                this.productCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        public string Sizes
        {
            get
            {
                return this.sizesField;
            }
            set
            {
                this.sizesField = value;
            }
        }
        
        /// <remarks/>
        public string UNit
        {
            get
            {
                return this.uNitField;
            }
            set
            {
                this.uNitField = value;
            }
        }
        
        /// <remarks/>
        public int Amount
        {
            get
            {
                return this.amountField;
            }
            set
            {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        public int Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }
        
        /// <remarks/>
        public int Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public long FormCode
        {
            get
            {
                return this.formCodeField;
            }
            set
            {
                this.formCodeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ChangeTime
        {
            get
            {
                return this.changeTimeField;
            }
            set
            {
                this.changeTimeField = value;
            }
        }
    }
}
