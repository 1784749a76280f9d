/*
 * Turns a dotted contact attribute name into a SearchAttribute. Parse first runs the inherited
 * TryGetAttribute chain, which covers the core contact fields, additional fields and the address,
 * phone and electronic-address prefixes. If that returns null, it tries this class's own names:
 * SourceFolderId, RelationshipType and the nested Folder and Relationship creators. Any name that
 * still has no match raises InvalidSearchAttribute. Each property getter builds a new
 * SearchAttribute on every read, with the module name as its AttributePath.
 */
using System;

using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Common.Enumeration;

namespace ZalsaRen.InterAction.API.Common.AdvancedSearch
{
    public class ContactSearchExpressionCreator : ContactSearchExpressionWithAdditionalFieldsAndAPEsCreator
    {
        
        /// <summary>
        /// Being static, Parse builds its own default-constructed creator and reads that creator's
        /// m_module. The module prefix it accepts is therefore the default "Contact", whatever
        /// instance GetAttribute was called on.
        /// </summary>
        static public SearchAttribute Parse(string AttributeName)
        {
            // The split is only used by the nested-creator branches, which need at least three
            // words and test the second one. For example, "Contact.Folder.Name" gives three words
            // with "Folder" at index 1. The first word is not compared with the module name.
            string[] attributeNameWords = AttributeName.Split('.');

            ContactSearchExpressionCreator writer = new ContactSearchExpressionCreator();
            string moduleName = writer.m_module;

            // TryGetAttribute returns null rather than throwing on a miss. That is what lets the
            // extra names below be tried before the name is rejected.
            SearchAttribute returnValue = writer.TryGetAttribute(AttributeName);

            if (returnValue == null)
            {
                // The true argument makes the comparison ignore case. Both the bare name and the
                // module-prefixed form match, so "sourcefolderid" and "Contact.SourceFolderId"
                // give the same attribute.
                if (string.Compare(AttributeName, "SourceFolderId", true) == 0 ||
                 string.Compare(AttributeName, moduleName + ".SourceFolderId", true) == 0)
                {
                    returnValue = writer.SourceFolderId.GetSearchAttribute();
                }
                else if (string.Compare(AttributeName, "RelationshipType", true) == 0 ||
                 string.Compare(AttributeName, moduleName + ".RelationshipType", true) == 0)
                {
                    returnValue = writer.RelationshipType.GetSearchAttribute();
                }
                else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Folder", true) == 0)
                {
                    // The full original name is passed on. The Folder creator was built with path
                    // m_module + ".Folder", so it matches against that prefix, and it may throw on
                    // its own for an unknown sub-attribute.
                    returnValue = writer.Folder.Parse(AttributeName);
                }
                else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Relationship", true) == 0)
                {
                    returnValue = writer.Relationship.Parse(AttributeName);
                }
                else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Address", true) == 0)
                {
                    // These branches run only after the inherited lookup has returned null. That
                    // lookup already handles names that begin with "Address." or with the module
                    // prefix, so only names with some other first word and "Address" second reach
                    // this point.
                    returnValue = writer.Address.Parse(AttributeName);
                }
                else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "Phone", true) == 0)
                {
                    returnValue = writer.Phone.Parse(AttributeName);
                }
                else if (attributeNameWords.Length > 2 && string.Compare(attributeNameWords[1], "ElectronicAddress", true) == 0)
                {
                    returnValue = writer.ElectronicAddress.Parse(AttributeName);
                }
                else if (string.Compare(AttributeName, "TrueExpression", true) == 0 ||
                 string.Compare(AttributeName, moduleName + ".TrueExpression", true) == 0)
                {
                    returnValue = writer.TrueExpression.SearchAttribute;
                }
                else if (string.Compare(AttributeName, "FalseExpression", true) == 0 ||
                 string.Compare(AttributeName, moduleName + ".FalseExpression", true) == 0)
                {
                    returnValue = writer.FalseExpression.SearchAttribute;
                }
                else
                {
                    // The rejected name is passed as the exception's parameter so the caller can
                    // report which attribute failed.
                    throw new ErrorCodeWithParametersCommonException(ErrorCode.InvalidSearchAttribute, AttributeName);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This overrides the virtual GetAttribute and sends instance lookups to the static Parse
        /// above.
        /// </summary>
        public override SearchAttribute GetAttribute(string AttributeName)
        {
            return Parse(AttributeName);
        }
      
        /// <summary>
        /// The domain is fixed to FirmListContact rather than taken from m_SearchDomain. The
        /// attribute is a DomainId, so the helper builds id-based comparisons.
        /// </summary>
        public DomainIdExpressionHelper SourceFolderId
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.FirmListContact;
                searchattribute.AttributeName = "SourceFolderId";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.DomainId;
                searchattribute.AttributePath = m_module;

                return new DomainIdExpressionHelper(searchattribute);
            }
        }
        /// <summary>
        /// The domain is fixed to RelationshipPerspective. The string-typed helper builds text
        /// comparisons on the relationship type.
        /// </summary>
        public StringExpressionHelper RelationshipType
        {
            get
            {
                SearchAttribute searchattribute = new SearchAttribute();
                searchattribute.AttributeDomainType = SearchDomainTypeIndicator.RelationshipPerspective;
                searchattribute.AttributeName = "RelationshipType";
                searchattribute.AttributeType = SearchAttributeTypeIndicator.StringType;
                searchattribute.AttributePath = m_module;

                return new StringExpressionHelper(searchattribute);
            }
        }

        /// <summary>
        /// Every read returns a new nested creator rooted at m_module + ".Folder", e.g.
        /// "Contact.Folder".
        /// </summary>
        public FolderSearchExpressionCreatorBase Folder
        {
            get { return new FolderSearchExpressionCreatorBase(m_module + ".Folder"); }
        }

        /// <summary>
        /// Every read returns a new creator rooted at m_module + ".Relationship". Parse hands it
        /// the full dotted name.
        /// </summary>
        public RelationshipSearchExpressionCreatorBase Relationship
        {
            get { return new RelationshipSearchExpressionCreatorBase(m_module + ".Relationship"); }
        }
    }
}
