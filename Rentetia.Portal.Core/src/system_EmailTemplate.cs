/*
 * Maps the system_EmailTemplate table to an Entity Framework entity holding a string key, an
 * optional subject and a required body, with change notification on every setter.
 */
namespace Rentetia.Portal.Core
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="Rentetia.Portal.Core", Name="system_EmailTemplate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class system_EmailTemplate : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// ReportPropertyChanging must run before the field changes so the state manager can record
        /// the old value. On a tracked entity this call throws for key properties such as ID.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string ID
        {
            get { return _ID; }
            set { ReportPropertyChanging("ID"); _ID = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("ID"); }
        }
        private string _ID;

        /// <summary>
        /// Passing true to SetValidValue lets Subject be null. ID and Body pass false, so a null
        /// assignment to either throws a ConstraintException and leaves the old value in place.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=true)]
        [DataMemberAttribute()]
        public string Subject
        {
            get { return _Subject; }
            set { ReportPropertyChanging("Subject"); _Subject = StructuralObject.SetValidValue(value, true); ReportPropertyChanged("Subject"); }
        }
        private string _Subject;

        /// <summary>
        /// Body is required even though Subject is not, so a template can have an empty subject but
        /// never a null body.
        /// </summary>
        [EdmScalarPropertyAttribute(IsNullable=false)]
        [DataMemberAttribute()]
        public string Body
        {
            get { return _Body; }
            set { ReportPropertyChanging("Body"); _Body = StructuralObject.SetValidValue(value, false); ReportPropertyChanged("Body"); }
        }
        private string _Body;

        #endregion
    }
}
