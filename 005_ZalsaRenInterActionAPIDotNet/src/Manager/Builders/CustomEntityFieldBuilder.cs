using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Interface.Foundation.Common;
using Interface.Foundation.Common.Attributes;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain.CustomEntities;
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// This class can be used to build CustomEntityField domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class CustomEntityFieldBuilder : Builder, IBuilder<CustomEntityFieldData, CustomEntityField>
    {
        /// <summary>
        /// The method is used to build custom entity field domain objects from a corresponding transport object.
        /// </summary>
        /// <param name="source">Custom entity fields transport object</param>
        /// <returns>Custom entity field domain object</returns>
        public CustomEntityField BuildDomainObject(CustomEntityFieldData source)
        {
            // The definition is a ghost holding only the id.
            CustomEntityField field = new CustomEntityField();
            field.Definition = BuildGhost<CustomEntityFieldDefinition>(source.CustomEntityFieldDefinitionId);
            
            // Each value is passed to SetValue in turn; a null Value list throws.
            foreach(object sourceItem in source.Value)
            {
                field.SetValue(sourceItem);                
            }

            return field;
        }

        /// <summary>
        /// This method is used to build custom entity field transport objects from a corresponding custom enttiy field domain object
        /// </summary>
        /// <param name="source">Custom entity field domain object</param>
        /// <returns>Custom entity field Transport object</returns>
        public CustomEntityFieldData BuildTransportObject(CustomEntityField source)
        {
            CustomEntityFieldData destination = new CustomEntityFieldData();
            // Definition must be set with an Id, which is read without a null check.
            destination.CustomEntityFieldDefinitionId = source.Definition.Id.ToString();
            destination.CustomEntityFieldIdentifier = source.Definition.FieldIdentifier;
            if(source.Definition.IsMultiValue)
            {
                // A multi-value field holds an enumerable of attributes; each is sent as its own
                // entry.
                foreach(IAttribute item in (System.Collections.IEnumerable)source.Attribute.Value)
                {
                    destination.Value.Add(ExtractValueForTransport(item));
                }
            }
            else
            {
                destination.Value.Add(ExtractValueForTransport(source.Attribute));
            }         
            
            return destination;
        }

        private object ExtractValueForTransport(IAttribute attribute)
        {
            // Null attributes, null values and empty strings are all sent as null.
            if(attribute == null || attribute.Value == null
                || (attribute.Value is string && String.IsNullOrEmpty((string)attribute.Value)))
            {
                return null;
            }

            //If they are of particular types, do some translation.
            if(attribute is Interface.Foundation.Common.Attributes.DateAttribute)
            {
                // Dates are sent in round-trip "o" format, e.g. 2020-01-02T03:04:05.0000000.
                DateTime val = (DateTime)attribute.Value;
                return val.ToString("o");
            }
            else if(attribute is Interface.Foundation.Common.Attributes.BinaryAttribute
                || attribute is Interface.Foundation.Common.Attributes.DecimalAttribute)
            {
                // Binary and decimal values go as their ToString text; other values are sent
                // unchanged.
                return attribute.Value.ToString();
            }

            return attribute.Value;
        }


        /// <summary>
        /// This method is used to build custom entity field transport objects from domain fields
        /// </summary>
        /// <param name="domainList">List of custom entity fields</param>
        /// <returns>List of custom entity field transport objects</returns>
        public List<CustomEntityFieldData> BuildTransportObject( IList<CustomEntityField> domainList)
        {
            List<CustomEntityFieldData> transportList = new List<CustomEntityFieldData>();
            foreach (CustomEntityField item in domainList)
            {
                transportList.Add(BuildTransportObject(item));
            }
            
            return transportList;


        }
    }
}
