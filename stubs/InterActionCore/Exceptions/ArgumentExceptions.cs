// Stands in for the core's argument and input exceptions (ZalsaRen.InterAction.API.Core.Exceptions): each
// carries its 004 error code and the names it is about, which the server puts into the error response.
using System;
using System.Linq;
using ZalsaRen.InterAction.API.Common.Exceptions;
using Codes = ZalsaRen.InterAction.API.Common.ErrorCode;

namespace ZalsaRen.InterAction.API.Core.Exceptions
{
    public abstract class CodedArgumentException : InterActionServerException, IHasErrorTextWithParameters
    {
        private readonly int m_ErrorCode;
        private object[] m_Parameters;

        protected CodedArgumentException(int errorCode, params object[] parameters)
        {
            m_ErrorCode = errorCode;
            m_Parameters = parameters;
        }

        public int ErrorCode => m_ErrorCode;

        public object[] Parameters => m_Parameters;

        public string ArgumentName
        {
            get { return m_Parameters.Length > 0 ? m_Parameters[0] as string : null; }
            set { m_Parameters = new object[] { value }.Concat(m_Parameters.Skip(1)).ToArray(); }
        }

        public override string Message => Codes.GetMeaning(m_ErrorCode) + " (" + string.Join(", ", m_Parameters) + ")";
    }

    public class MissingArgumentException : CodedArgumentException
    {
        public MissingArgumentException() : base(Codes.MissingArgument)
        {
        }

        public static void Throw(string argumentName)
        {
            throw new MissingArgumentException { ArgumentName = argumentName };
        }
    }

    public class InvalidArgumentException : CodedArgumentException
    {
        public InvalidArgumentException() : base(Codes.InvalidArgument)
        {
        }

        public static void Throw(string argumentName)
        {
            throw new InvalidArgumentException { ArgumentName = argumentName };
        }
    }

    public class InvalidArgumentEnumeratedValueException : CodedArgumentException, IHasValidValues
    {
        private InvalidArgumentEnumeratedValueException(string argumentName, Type enumType) : base(Codes.InvalidArgument, argumentName)
        {
            ValidValues = Enum.GetNames(enumType);
        }

        public object[] ValidValues { get; }

        public static void Throw(string argumentName, Type enumType)
        {
            throw new InvalidArgumentEnumeratedValueException(argumentName, enumType);
        }
    }

    public class InvalidArgumentListIsEmpty : CodedArgumentException
    {
        private InvalidArgumentListIsEmpty(string argumentName) : base(Codes.InvalidArgumentListIsEmpty, argumentName)
        {
        }

        public static void Throw(string argumentName)
        {
            throw new InvalidArgumentListIsEmpty(argumentName);
        }
    }

    public class InvalidArgumentMustBeAFirmContactIdException : CodedArgumentException
    {
        private InvalidArgumentMustBeAFirmContactIdException(string argumentName) : base(Codes.InvalidArgumentMustBeAFirmContactId, argumentName)
        {
        }

        public static void Throw(string argumentName)
        {
            throw new InvalidArgumentMustBeAFirmContactIdException(argumentName);
        }
    }

    public class InconsistentInputException : CodedArgumentException
    {
        private InconsistentInputException(string argumentName, string otherArgumentName) : base(Codes.InconsistentInput, argumentName, otherArgumentName)
        {
        }

        public static void Throw(string argumentName, string otherArgumentName)
        {
            throw new InconsistentInputException(argumentName, otherArgumentName);
        }
    }

    public class InputIdNotFoundInDatabaseException : CodedArgumentException
    {
        private InputIdNotFoundInDatabaseException(string argumentName, object id) : base(Codes.InputIdNotFoundInDatabase, argumentName, id)
        {
        }

        public static void Throw(string argumentName, object id)
        {
            throw new InputIdNotFoundInDatabaseException(argumentName, id);
        }
    }

    public class CustomEntityNotDefinedException : CodedArgumentException
    {
        private CustomEntityNotDefinedException(string entityIdentifier) : base(Codes.InvalidArgument, entityIdentifier)
        {
        }

        public static void Throw(string entityIdentifier)
        {
            throw new CustomEntityNotDefinedException(entityIdentifier);
        }
    }

    public class InvalidProjectTypeIdException : CodedArgumentException
    {
        public InvalidProjectTypeIdException(object projectTypeId) : base(Codes.InvalidProjectTypeId, projectTypeId)
        {
        }
    }

    public class IncompatibleAppServerVersionException : CodedArgumentException
    {
        public IncompatibleAppServerVersionException(object minimumVersion, object actualVersion) : base(Codes.IncompatibleAppServerVersion, minimumVersion, actualVersion)
        {
        }
    }

    public class IncompatibleDbVersionException : CodedArgumentException
    {
        public IncompatibleDbVersionException(object minimumVersion, object actualVersion) : base(Codes.IncompatibleDataBaseVersion, minimumVersion, actualVersion)
        {
        }
    }

    public class BindingConfigurationLoadException : InterActionServerException
    {
        public BindingConfigurationLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>The database could not be reached or answered with an error.</summary>
    public class DataAdapterException : InterActionServerException
    {
        public DataAdapterException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
