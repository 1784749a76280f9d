using Interface.Foundation.Common.VersionSpecificStartupOperations;

namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Server-defined startup step: Operation selects the behavior, and the meaning of the four
    /// data strings depends on that behavior.
    /// </summary>
    public class VersionSpecificStartupOperation : DomainObject, IVersionSpecificStartupOperation
    {
        /// <summary>
        /// Gets/Sets the Operation type for the object, corresponding to the Operation enum in the interface.
        /// </summary>
        public int Operation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets OperationData1
        /// </summary>
        public string OperationData1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets OperationData2
        /// </summary>
        public string OperationData2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets OperationData3
        /// </summary>
        public string OperationData3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets OperationData4
        /// </summary>
        public string OperationData4
        {
            get;
            set;
        }
    }
}
