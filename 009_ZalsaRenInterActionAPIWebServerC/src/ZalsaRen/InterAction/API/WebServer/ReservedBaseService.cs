/*
 * Guards reserved services: ValidateExtensions admits a request only when its
 * X-LN-InterAction-Reserved-ID header parses as a GUID equal to the configured GUID of that name,
 * and throws InvalidAccessToReservedMethod otherwise.
 */
using System;
using System.ServiceModel.Web;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core.Exceptions;

namespace ZalsaRen.InterAction.API.WebServer
{
    /// <summary>
    ///     Base class for all reserved custom services.
    /// </summary>
    public class ReservedBaseService : BaseService
    {
        /// <summary>
        ///     Validate extension point.
        /// </summary>
        protected override void ValidateExtensions()
        {
            // A missing header yields null, which fails to parse below, so the request is
            // rejected.
            string reserved = WebOperationContext.Current.IncomingRequest.Headers["X-LN-InterAction-Reserved-ID"];

            Guid requestGuid;
            string reservedID = ConfigurationTools.GetStringValue("X-LN-InterAction-Reserved-ID");
            Guid reservedGuid;
            // An unset or non-GUID setting rejects every request, even if the header text matches
            // it.
            if (!Guid.TryParse(reservedID, out reservedGuid))
            {
                throw new SimpleErrorCodeException(ErrorCode.InvalidAccessToReservedMethod);
            }

            // Comparing parsed GUIDs ignores case and format, so a braced uppercase header matches
            // a plain lowercase setting.
            if (Guid.TryParse(reserved, out requestGuid) && requestGuid.Equals(reservedGuid))
            {
                return;
            }

            throw new SimpleErrorCodeException(ErrorCode.InvalidAccessToReservedMethod);
        }
    }
}
