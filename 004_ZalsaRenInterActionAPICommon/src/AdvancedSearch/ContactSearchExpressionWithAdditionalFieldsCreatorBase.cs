/*
 * Adds lookup of custom fields to the contact chain. After the core contact names miss, a name
 * starting with "fields", bare or after the module name, is treated as a field reference. The word
 * following "Fields" becomes the attribute name, on a template built by the Fields property. Parse
 * rejects anything still unresolved.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class ContactSearchExpressionWithAdditionalFieldsCreatorBase : ContactSearchExpressionCreatorBase
    {
        public ContactSearchExpressionWithAdditionalFieldsCreatorBase()
        {
        }

        public ContactSearchExpressionWithAdditionalFieldsCreatorBase(string Module) : base(Module) { }

        /// <summary>
        /// For example, "Contact.Fields.Region" passes the prefix test, and the loop picks
        /// "Region", the word after the first "Fields" word. If nothing follows "Fields", as in
        /// "Contact.Fields", fieldName stays empty and null is returned, so Parse throws. The
        /// prefix has no trailing dot, so a name such as "FieldsX.Y" also enters this branch.
        /// Because it has no "Fields" word, it also returns null.
        /// </summary>
        protected override SearchAttribute TryGetAttribute(string AttributeName)
        {
            SearchAttribute returnValue = base.TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                string loweredAttributeName = AttributeName.ToLower();
                string loweredModuleName = m_module.ToLower();
                string[] attributeNameWords = AttributeName.Split('.');

                if (loweredAttributeName.StartsWith("fields") || loweredAttributeName.StartsWith(loweredModuleName + ".fields"))
                {
                    string fieldName = string.Empty;

                    if (attributeNameWords != null)
                    {
                        for (int itemIndex = 0; itemIndex < attributeNameWords.Length; itemIndex++)
                        {
                            if (string.Compare(attributeNameWords[itemIndex], "Fields", true) == 0 && itemIndex + 1 < attributeNameWords.Length)
                            {
                                fieldName = attributeNameWords[itemIndex + 1];
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        // Fields builds a fresh attribute on each read, so overwriting its name
                        // here affects only this result. The path stays m_module + ".Fields".
                        returnValue = Fields.GetSearchAttribute();
                        returnValue.AttributeName = fieldName;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This behaves like the base Parse, but goes through the TryGetAttribute override that
        /// includes the field names.
        /// </summary>
        public override SearchAttribute Parse(string AttributeName)
        {
            SearchAttribute returnValue = TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
            }

            return returnValue;
        }

        /// <summary>
        /// The domain is fixed to ContactAdditionalFields and the type is FieldType. The
        /// placeholder name "Fields" is replaced by the real field name during lookup.
        /// </summary>
        public FieldExpressionHelper Fields
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.ContactAdditionalFields;
                searchattribute.AttributeName = "Fields";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.FieldType;
                searchattribute.AttributePath = m_module + ".Fields";

                return new FieldExpressionHelper(searchattribute);
            }
        }
    }
}
