/*
 * Turns transport data for a version-specific startup operation into a domain object, copying the
 * id, the operation and its four data values. Only this direction fills in any fields.
 */
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.DotNet.Domain;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Manager.Builders
{
    /// <summary>
    /// Builder class for VersionSpecificStartupOperation 
    /// </summary>
    internal class VersionSpecificStartupOperationBuilder : Builder, IBuilder<VersionSpecificStartupOperationData, VersionSpecificStartupOperation>
    {
        #region IBuilders<VersionSpecificStartupOperation,VersionSpecificStartupOperationData> Members

        public virtual VersionSpecificStartupOperation BuildDomainObject(VersionSpecificStartupOperationData data)
        {
            // data.Id is passed to DomainId.Parse without the null check that the additional-field
            // builders apply to their ids.
            VersionSpecificStartupOperation vssOperation =
            new VersionSpecificStartupOperation
            {
                Id = DomainId.Parse(data.Id),
                Operation = data.Operation,
                OperationData1 = data.OperationData1,
                OperationData2 = data.OperationData2,
                OperationData3 = data.OperationData3,
                OperationData4 = data.OperationData4
            };
            return vssOperation;
        }

        public virtual VersionSpecificStartupOperationData BuildTransportObject(VersionSpecificStartupOperation source)
        {
            // NOT NEEDED
            return new VersionSpecificStartupOperationData();
        }

        #endregion
    }
}
