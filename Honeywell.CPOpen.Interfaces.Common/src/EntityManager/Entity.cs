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
    public partial class Entity
    {

        private Property[] _propertiesField;

        private string _nameField;

        /// <remarks/>
        [XmlArrayItemAttribute("Property", IsNullable = false)]
        public Property[] Properties
        {
            get
            {
                return this._propertiesField;
            }
            set
            {
                this._propertiesField = value;
            }
        }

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
    }
}
