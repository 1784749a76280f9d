using System;
using System.Collections.Generic;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Core.Exceptions;
using ZalsaRen.InterAction.API.Core.Validators;
using ZalsaRen.InterAction.API.Transport.Requests;

namespace ZalsaRen.InterAction.API.WebServer.CoreAdapter.Validators
{
    /// <summary>
    /// Performs validation against elements of the client requests.  This class provides the core validation
    /// that clients can extend to perform validation around their specific client requests.
    /// </summary>
    public class BaseTranslateValidator
    {
        /// <summary>
        /// Default protected constructior
        /// </summary>
        protected BaseTranslateValidator()
        {            
        }

        /// <summary>
        /// Validate that a client request string argument can be parsed into an integer value if required. 
        /// Exceptions is thrown if value value in not a valid and required.  Otherwise the parsed value is returned.
        /// </summary>
        /// <param name="argumentValue">argument string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="requiredInd">if true, value must be provided</param>
        /// <returns>the parsed integer value, or 0 if an optional value is not provided</returns>
        /// <exception cref="MissingArgumentException">Throws if the argument is required  but not provided</exception>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a valid integer value</exception>
        public int ValidateInt32Argument(string argumentValue, string argumentName, RequiredIndicator requiredInd)
        {
            if(string.IsNullOrEmpty(argumentValue))
            {
                if(requiredInd == RequiredIndicator.Required)
                {
                    // This throws, so control never falls through to the parse below.
                    MissingArgumentException.Throw(argumentName);
                }
                else
                {
                    // An optional integer that is missing reads as 0, so the caller cannot tell it
                    // apart from an explicit "0".
                    return 0;
                }
            }

            int result;
            // int.TryParse rejects text outside the Int32 range as well as non-numeric text, for
            // example "2147483648".
            if (!int.TryParse(argumentValue, out result))
            {
                InvalidArgumentException.Throw(argumentName);
            }
            return result;
        }

        /// <summary>
        /// Validate that a client request string argument if required has a value. 
        /// Exceptions is thrown if value value in not a valid and required.
        /// </summary>
        /// <param name="argumentValue">argument string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="requiredInd">if true, value must be provided</param>
        /// <exception cref="MissingArgumentException">Throws if the argument is required  but not provided</exception>        
        public void ValidateStringArgument(string argumentValue, string argumentName, RequiredIndicator requiredInd = RequiredIndicator.Optional)
        {
            // Only presence is checked here. Whitespace-only text passes as a value.
            if (string.IsNullOrEmpty(argumentValue))
            {
                if (requiredInd == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }

            }
        }

        /// <summary>
        /// Validate that a client request enumerated argument values are non-null and non-empty if required. 
        /// Exceptions is thrown if the collection is not a valid and required.
        /// </summary>
        /// <param name="argumentValue">argument collection of string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="expectedType">expected DomainId Id type</param>
        /// <param name="isRequired">if true, value must be provided</param>
        /// <exception cref="MissingArgumentException">Throws if the argument is required but not provided</exception>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a parsable to a valid dual Id
        /// value within the expected IdType</exception>
        /// <exception cref="InvalidArgumentListIsEmpty">Throws when the argument has no members when required</exception>
        public void ValidateNonEmptyDomainIdListArgument(IList<string> argumentValue, string argumentName,
                                                        DomainId.IdType expectedType, RequiredIndicator isRequired)
        {

            //An empty collection is invalid.  Make sure the collection
            //is either null or not empty if a collection is given
            if (argumentValue == null)
            {
                // A null list is allowed only when optional. An empty list is always rejected,
                // even when optional.
                if (isRequired == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }
                else
                {
                    return;
                }
            }
            else if (argumentValue.Count == 0)
            {
                InvalidArgumentListIsEmpty.Throw(argumentName);
            }

            foreach (string id in argumentValue)
            {
                // Each member is required, so a null or empty string inside the list fails the
                // whole argument.
                ValidateDomainIdArgument(id, argumentName, expectedType, RequiredIndicator.Required);
            }
        }

        /// <summary>
        /// Validate that a client request global date time argument can be parsed
        /// to a type that can be used within the core. 
        /// Exceptions is thrown if value value in not a valid.  Otherwise the parsed value is returned.
        /// </summary>
        /// <param name="argumentValue">argument string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <returns>a parsed Global DateTime value, or null if no value is provided</returns>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a parsable type</exception>
        public GlobalDateTime ValidateGlobalDateTimeArgument(string argumentValue, string argumentName)
        {

            // A missing date is not an error. Callers get null and must handle it.
            if (string.IsNullOrEmpty(argumentValue))
            {
                return null;                
            }

            GlobalDateTime parsedValue;
            bool parseResult = GlobalDateTime.TryParse(argumentValue, out parsedValue);

            if (!parseResult)
            {
                InvalidArgumentException.Throw(argumentName);
            }

            return parsedValue;
        }

        /// <summary>
        /// Validate that a client request global date argument can be parsed
        /// to a type that can be used within the core. 
        /// Exceptions is thrown if value value in not a valid.  Otherwise the parsed value is returned.
        /// </summary>
        /// <param name="argumentValue">argument string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <returns>a parsed Global Date value, or null if no value is provided</returns>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a parsable type</exception>
        public GlobalDate ValidateGlobalDateArgument(string argumentValue, string argumentName)
        {
            if (string.IsNullOrEmpty(argumentValue))
            {
                return null;
            }

            GlobalDate parsedValue;
            bool parseResult = GlobalDate.TryParse(argumentValue, out parsedValue);

            if (!parseResult)
            {
                InvalidArgumentException.Throw(argumentName);
            }

            return parsedValue;
        }

        /// <summary>
        /// Validate that a client request string argument if required can be parsed into a DomainId
        /// of the expected type.  Exceptions is thrown if value value in not a valid and required. 
        /// Otherwise the parsed value is returned.
        /// </summary>
        /// <param name="argumentValue">argument string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="expectedType">expected DomainId Id type</param>
        /// <param name="isRequired">if true, value must be provided</param>
        /// <returns>the parsed DomainId, or null if an optional value is not provided</returns>
        /// <exception cref="MissingArgumentException">Throws if the argument is required  but not provided</exception>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a valid dual Id
        /// value within the expected IdType</exception>
        public DomainId ValidateDomainIdArgument(string argumentValue, string argumentName, DomainId.IdType expectedType, RequiredIndicator isRequired = RequiredIndicator.Required)
        {
            if(string.IsNullOrEmpty(argumentValue))
            {
                if(isRequired == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }
                else
                {
                    return null;
                }
            }

            DomainId domainId;
            bool parseResult = DomainId.TryParse(argumentValue, out domainId);
            // The type is checked here, so the repeated check below never fails on its own.
            if(!parseResult || domainId.Type != expectedType)
            {
                InvalidArgumentException.Throw(argumentName);
            }

            if (domainId.Type != expectedType)
            {
                InvalidArgumentException.Throw(argumentName);
            }

            // A DualId that parses but is empty is rejected as if it were malformed.
            if (domainId.Type == DomainId.IdType.DualId && domainId.DualId.IsEmpty())
            {
                InvalidArgumentException.Throw(argumentName);
            }

            // A ClassTypeId must name a class type that DomainIdClassType recognises.
            if (domainId.Type == DomainId.IdType.ClassTypeId && !DomainId.DomainIdClassType.IsKnownType(domainId.ClassType))
            {
                InvalidArgumentException.Throw(argumentName);
            }
            return domainId;
        }


        /// <summary>
        /// Validate that a client request string argument if required can be parsed into a given
        /// enumerated type.  Exceptions is thrown if value value in not a valid and required. 
        /// Otherwise the parsed value is returned.
        /// </summary>
        /// <typeparam name="T">an enumerated ExtensibleEnum of type T</typeparam>
        /// <param name="enumValue">enum string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="isRequired">if true, value must be provided</param>
        /// <param name="returnValue">the parsed enumerated value</param>
        /// <param name="nullOrEmpty">true if an optional value was not provided</param>
        /// <exception cref="MissingArgumentException">Throws if the argument is required  but not provided</exception>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a valid value within
        /// the enumerated type set</exception>
        public void ValidateEnumeratedTypeArgument<T>(string enumValue, string argumentName, RequiredIndicator isRequired, out T returnValue, out bool nullOrEmpty)
        {
            // The out values are set first so that they are defined on every path, including the
            // optional-empty return.
            returnValue = default(T);
            nullOrEmpty = false;
            if (string.IsNullOrEmpty(enumValue))
            {
                if (isRequired == RequiredIndicator.Required)
                {
                    MissingArgumentException.Throw(argumentName);
                }
                else
                {
                    // nullOrEmpty lets callers tell a missing optional value apart from
                    // default(T), which can be a real member.
                    nullOrEmpty = true;
                    return;
                }
            }

            ExtensibleEnum<T> parsedVal = new ExtensibleEnum<T>(enumValue);
            bool isValid = parsedVal.TryParse(out returnValue);

            if (!isValid)
            {
                Core.Exceptions.InvalidArgumentEnumeratedValueException.Throw(argumentName, typeof(T));                
            }
        }

        /// <summary>
        /// Validate that a client request string argument, if given, can be parsed into a given
        /// enumerated type.  Exceptions is thrown if value value in not a valid.
        /// </summary>
        /// <param name="enumType">The type of the enum to validate against.</param>
        /// <param name="value">The value to validate.</param>
        /// <param name="argumentName">The name of the argument being validated</param>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a valid value within
        /// the enumerated type set</exception>
        public void ValidateEnumeratedTypeArgument(Type enumType, string value, string argumentName)
        {
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    // The third argument makes the match case-insensitive, and any parse failure
                    // becomes the API's enumerated-value exception. The parsed result is thrown
                    // away.
                    System.Enum.Parse(enumType, value, true);
                }
                catch (Exception)
                {                    
                    Core.Exceptions.InvalidArgumentEnumeratedValueException.Throw(argumentName, enumType);                        
                }                
            }
        }


        /// <summary>
        /// Validate that a client request string argument if required can be parsed into a given
        /// enumerated type.  Exceptions is thrown if value value in not a valid and required.
        /// </summary>
        /// <typeparam name="T">an enumerated ExtensibleEnum of type T</typeparam>
        /// <param name="enumValue">enum string as provided from the client request</param>
        /// <param name="argumentName">logical name for argument</param>
        /// <param name="isRequired">if true, value must be provided</param>
        /// <exception cref="MissingArgumentException">Throws if the argument is required  but not provided</exception>
        /// <exception cref="InvalidArgumentException">Throws if the argument is not a valid value within
        /// the enumerated type set</exception>
        public void ValidateEnumeratedTypeArgument<T>(string enumValue, string argumentName, RequiredIndicator isRequired = RequiredIndicator.Optional)
        {
            T returnVal;
            bool nullOrE;

            // This wraps the out-parameter overload for callers that need only the check.
            ValidateEnumeratedTypeArgument<T>(enumValue, argumentName, isRequired, out returnVal, out nullOrE);
        }

        /// <summary>
        /// Validates the client validation parameter which is made up of a
        /// list of the sort value strings and a list of the sort order strings.
        /// These are checked against the given SortEnum type to make sure it contains
        /// a valid value.
        /// </summary>
        /// <typeparam name="T">an enumerated ExtensibleEnum of type T</typeparam>
        /// <param name="sortContext">The ServerSortContext parameter containing the client validation information</param>
        public void ValidateSortContext<T>(SortContextData sortContext)
        {
            // A missing context or missing level list means nothing is checked, so no sort is
            // accepted.
            if (sortContext != null && sortContext.SortLevels != null)
            {
                foreach (SortLevelData currSortLevel in sortContext.SortLevels)
                {
                    // Each level needs an expression from T. Direction is optional and, when
                    // given, must be a SortDirection.
                    ValidateEnumeratedTypeArgument<T>(currSortLevel.SortExpression, "ServerSortLevel.SortExpression", RequiredIndicator.Required);
                    ValidateEnumeratedTypeArgument<SortDirection>(currSortLevel.SortDirection, "ServerSortLevel.SortDirection", RequiredIndicator.Optional);
                }
            }
        }        
    }
}
