using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Honeywell.CPOpen.Interfaces.Common.EntityManager
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class Attribute
    {

        private string _nameField;

        private string _valueField;

        private string _messageId;

        private string _masterReference;
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this._nameField;
            }
            set
            {
                this._nameField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this._valueField;
            }
            set
            {
                this._valueField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute(AttributeName = "MessageID")]
        public string MessageId
        {
            get
            {
                return this._messageId;
            }
            set
            {
                this._messageId = value;
            }
        }

        /// <remarks/>
        public string MasterReference
        {
            get
            {
                return this._masterReference;
            }
            set
            {
                this._masterReference = value;
            }
        }
    }
}
