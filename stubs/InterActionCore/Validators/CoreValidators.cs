// Stands in for the core's validators (ZalsaRen.InterAction.API.Core.Validators) that 009 calls before a
// director: argument checks with the same rules as 009's own translate validators, and the sign-in check.
using System;
using System.Linq;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.Core.Validators
{
    public class SimpleValidator
    {
        private readonly CoreRequest m_Request;

        public SimpleValidator(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>Null for an empty optional value; a value that is no id of the expected kind is invalid.</summary>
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
            if (!DomainId.TryParse(value, out id) || id.Type != expectedType
                || (id.Type == DomainId.IdType.DualId && id.DualId.IsEmpty())
                || (id.Type == DomainId.IdType.ClassTypeId && !DomainId.DomainIdClassType.IsKnownType(id.ClassType)))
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

        /// <summary>An alternate language version of a contact may not stand for the contact.</summary>
        public void ValidateNoAlternateVersionContactIds(System.Collections.Generic.List<DomainId> contactIds, string argumentName)
        {
            if (Directors.ContactDirector.Contacts.All().Any(c => c.AlternateLanguageVersions != null && c.AlternateLanguageVersions.Any(v => contactIds.Contains(v.Id))))
            {
                InvalidArgumentException.Throw(argumentName);
            }
        }

        /// <summary>Each sort level must name a member of the sort-field enumeration T.</summary>
        public void ValidateSortContext<T>(SortContextData sortContext)
        {
            foreach (SortLevelData level in sortContext?.SortLevels ?? Enumerable.Empty<SortLevelData>())
            {
                if (!Enum.GetNames(typeof(T)).Contains(level.SortExpression, StringComparer.OrdinalIgnoreCase))
                {
                    InvalidArgumentEnumeratedValueException.Throw("SortContext.SortExpression", typeof(T));
                }
            }
        }
    }

    public class AuthenticationValidator
    {
        private readonly CoreRequest m_Request;

        public AuthenticationValidator(CoreRequest request)
        {
            m_Request = request;
        }

        /// <summary>The session must be signed in as the account the request names.</summary>
        public void Validate(string accountName)
        {
            if (string.IsNullOrEmpty(accountName))
            {
                MissingArgumentException.Throw("AccountName");
            }
            if (!string.Equals(m_Request.Session.AccountName, accountName, StringComparison.OrdinalIgnoreCase))
            {
                throw new SimpleErrorCodeException(ErrorCode.AuthenticateInvalidLogin);
            }
        }
    }
}
