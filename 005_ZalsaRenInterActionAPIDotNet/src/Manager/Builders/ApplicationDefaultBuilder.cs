/*
 * Converts an ApplicationDefaultData transport record into an ApplicationDefault domain object,
 * copying each field onto a new instance between its MarkLoading and MarkLoaded calls.
 */
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using ZalsaRen.InterAction.API.DotNet.Domain;
using ZalsaRen.InterAction.API.Transport.Objects;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    internal class ApplicationDefaultBuilder : Builder, IApplicationDefaultBuilder
    {
        #region IApplicationDefaultBuilder Members

        public virtual ApplicationDefault BuildDomainObject(ApplicationDefaultData applicationDefaultData)
        {
            var applicationDefault = new ApplicationDefault();

            // The transport Id is turned into text and reparsed, so it must be a value whose
            // string form DomainId.Parse accepts; it is assigned before MarkLoading, outside the
            // loading bracket.
            applicationDefault.Id = DomainId.Parse(applicationDefaultData.Id.ToString());

            // Every field copy sits between MarkLoading and MarkLoaded, so a new field added to
            // this builder belongs between these two calls.
            applicationDefault.MarkLoading();

            applicationDefault.AllowLocalOverride = applicationDefaultData.AllowLocalOverride;
            // Category and DataType are stored as strings and parsed by enum member name ignoring
            // case (the third argument is true), so a value differing only in letter case still
            // maps; an unknown name makes Enum.Parse throw.
            applicationDefault.Category = (ApplicationDefaultCategory) Enum.Parse(typeof (ApplicationDefaultCategory), applicationDefaultData.Category, true);
            applicationDefault.DataType = (ApplicationDefaultDataType)Enum.Parse(typeof(ApplicationDefaultDataType), applicationDefaultData.DataType, true);
            applicationDefault.Name = applicationDefaultData.Name;
            applicationDefault.OutOfBoxValue = applicationDefaultData.OutOfBoxValue;
            applicationDefault.DatabaseValue = applicationDefaultData.DatabaseValue;
            applicationDefault.OverrideValue = applicationDefaultData.OverrideValue;

            applicationDefault.MarkLoaded();
            return applicationDefault;
        }

        #endregion

        #region IBuilder<ApplicationDefaultData,ApplicationDefault> Members

        public virtual ApplicationDefaultData BuildTransportObject(ApplicationDefault source)
        {
            var applicationDefaultData = new ApplicationDefaultData();
           
            return applicationDefaultData;
        }

        #endregion
    }
}
