using System;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.DotNet.Domain.UnitsOfMeasure;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// This class can be used to build UnitOfMeasure domain objects from
    /// their corresponding transport objects and vice versa.
    /// </summary>
    internal class UnitOfMeasureBuilder : Builder,IUnitOfMeasureBuilder, IBuilder<UnitOfMeasureData, UnitOfMeasure>
    {

        /// <summary>
        /// This method is used to build UnitOfMeasure domain objects from their corresponding transport objects
        /// </summary>
        /// <param name="unitOfMeasureData"></param>
        /// <returns></returns>
        public UnitOfMeasure BuildDomainObject(UnitOfMeasureData unitOfMeasureData)
        {
            // Builds from transport only; a null record throws on the first field access.
            UnitOfMeasure unitOfMeasure = new UnitOfMeasure();
            if (!String.IsNullOrEmpty(unitOfMeasureData.Id))
            {
                unitOfMeasure.Id = DomainId.Parse(unitOfMeasureData.Id);
            }
            // Assignments made between MarkLoading and MarkLoaded count as loading the object, not
            // as user edits.
            unitOfMeasure.MarkLoading();
            unitOfMeasure.ExternalSystemCode = unitOfMeasureData.ExternalSystemCode;
            // Created and LastModified pair the editor id with its timestamp, one pair each.
            unitOfMeasure.Created = BuildModificationInfo(unitOfMeasureData.CreateId, unitOfMeasureData.CreateDateTime);
            unitOfMeasure.DisplayMask = unitOfMeasureData.DisplayMask;
            unitOfMeasure.IsActive = unitOfMeasureData.IsActive;
            unitOfMeasure.ISOCode = unitOfMeasureData.ISOCode;
            unitOfMeasure.IsSearchable = unitOfMeasureData.IsSearchable;
            unitOfMeasure.LastModified = BuildModificationInfo(unitOfMeasureData.LastEditId, unitOfMeasureData.LastEditDateTime);
            unitOfMeasure.Name = unitOfMeasureData.Name;
            unitOfMeasure.MarkLoaded();
            return unitOfMeasure;
        }

        /// <summary>
        /// This method is used to build UnitOfMeasure transport objects from their corresponding domain objects
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public UnitOfMeasureData BuildTransportObject(UnitOfMeasure source)
        {
            // Only the transport-to-domain direction is provided; calling this throws
            // NotImplementedException.
            throw new NotImplementedException();
        }
    }
}
