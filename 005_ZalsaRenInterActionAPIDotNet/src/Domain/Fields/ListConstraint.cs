using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Additional Field list constraint.
    /// </summary>
    public class ListConstraint
        : FieldConstraint
    {

        /// <summary>
        /// Values allowed to be selected.
        /// </summary>
        public IList<ListConstraintItem> Values
        {
            get
            {

                return (m_listItems);
            }
            set
            {

                // The change is reported under the name "ListItems", not "Values"; listeners keyed
                // on the property name must use that string.
                SetValue("ListItems", ref m_listItems, value);
            }
        }


        /// <summary>
        /// Id of the default value in list.
        /// </summary>
        public Interface.Foundation.Common.DomainId DefaultValueId
        {
            get
            {

                return (m_defaultValueId);
            }
            set
            {

                // The Id is not checked against the items in Values.
                SetValue(nameof(DefaultValueId), ref m_defaultValueId, value);
            }
        }


        private IList<ListConstraintItem> m_listItems;

        private Interface.Foundation.Common.DomainId m_defaultValueId;
    }
}
