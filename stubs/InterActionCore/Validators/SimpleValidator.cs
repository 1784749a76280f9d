// Stands in for the core's argument validators (ZalsaRen.InterAction.API.Core.Validators) that the
// server's operations call directly: ids, enumerated values and sort contexts of a request.
using System;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Validators
{
    public class SimpleValidator
    {
        protected CoreRequest RequestContext { get; private set; }

        public SimpleValidator(CoreRequest request)
        {
            RequestContext = request;
        }

        public DomainId ValidateDomainIdArgument(string value, string argumentName, DomainId.IdType expectedType, RequiredIndicator required)
        {
            if (string.IsNullOrEmpty(value))
            {
                if (required == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }
                return null;
            }
            DomainId id;
            if (!DomainId.TryParse(value, out id))
            {
                InvalidArgumentException.Throw(argumentName);
            }
            return id;
        }

        public void ValidateEnumeratedTypeArgument<T>(string value, string argumentName, RequiredIndicator required)
        {
            if (string.IsNullOrEmpty(value))
            {
                if (required == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }
                return;
            }
            T parsed;
            if (!new ExtensibleEnum<T>(value).TryParse(out parsed))
            {
                InvalidArgumentEnumeratedValueException.Throw(argumentName, typeof(T));
            }
        }

        public void ValidateSortContext<T>(SortContextData sortContext)
        {
            if (sortContext != null && sortContext.SortLevels != null)
            {
                foreach (SortLevelData level in sortContext.SortLevels)
                {
                    ValidateEnumeratedTypeArgument<T>(level.SortExpression, "SortLevel.SortExpression", RequiredIndicator.Required);
                    ValidateEnumeratedTypeArgument<SortDirection>(level.SortDirection, "SortLevel.SortDirection", RequiredIndicator.Optional);
                }
            }
        }
    }

    /// <summary>Checks that a sign-in names the account the session was opened for.</summary>
    public class AuthenticationValidator : SimpleValidator
    {
        public AuthenticationValidator(CoreRequest request) : base(request)
        {
        }

        public void Validate(string accountName)
        {
            if (!string.IsNullOrEmpty(accountName) && !string.Equals(accountName, RequestContext.Session.AccountName, StringComparison.OrdinalIgnoreCase))
            {
                InvalidArgumentException.Throw("AccountName");
            }
        }
    }
}
