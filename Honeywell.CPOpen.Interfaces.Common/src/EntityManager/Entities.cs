using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace Honeywell.CPOpen.Interfaces.Common.EntityManager
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class Entities
    {

        private Entity[] _field;

        /// <remarks/>
        [XmlElementAttribute("Entity")]
        public Entity[] Entity
        {
            get
            {
                return this._field;
            }
            set
            {
                this._field = value;
            }
        }
    }
}
