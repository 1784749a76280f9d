/*
 * Exception built from a message alone; its ErrorCode remains zero.
 */
using ZalsaRen.InterAction.API.DotNet.Domain.Projects;

namespace ZalsaRen.InterAction.API.DotNet.Exceptions {
    public class IncompatibleProjectTypeException : DotNetAPIException {
        public IncompatibleProjectTypeException(string message) : base(message) { }
    }
}
