// Stand-in for the foundation library's version-specific startup operations
// (Interface.Foundation.Common.VersionSpecificStartupOperations): picks the behaviour for an
// operation code; the client (005) and the server (009) supply the behaviours.
using System;

namespace Interface.Foundation.Common.VersionSpecificStartupOperations
{
    public interface IVersionSpecificStartupOperation
    {
        /// <summary>1 display message, 2 execute program, 3 exit, 4 minimum version, 5 single user.</summary>
        int Operation { get; }
        string OperationData1 { get; set; }
        string OperationData2 { get; set; }
        string OperationData3 { get; set; }
    }

    public interface IExecuteVersionSpecificStartupOperationBehavior
    {
        void Execute();
    }

    public abstract class ExecuteVersionSpecificStartupOperation
    {
        public const int DisplayMessage = 1;
        public const int ExecuteProgram = 2;
        public const int ExitInterAction = 3;
        public const int MinimumVersion = 4;
        public const int SingleUser = 5;

        protected ExecuteVersionSpecificStartupOperation(IVersionSpecificStartupOperation operation)
        {
            VersionSpecificStartupOperation = operation;
            switch (operation.Operation)
            {
                case DisplayMessage: Behavior = CreateDisplayMessageBehavior(); break;
                case ExecuteProgram: Behavior = CreateExecuteProgramBehavior(); break;
                case ExitInterAction: Behavior = CreateExitInterActionBehavior(); break;
                case MinimumVersion: Behavior = CreateMinimumVersionBehavior(); break;
                case SingleUser: Behavior = CreateSingleUserBehavior(); break;
                default: throw new NotSupportedException("Unknown startup operation " + operation.Operation);
            }
        }

        public IVersionSpecificStartupOperation VersionSpecificStartupOperation { get; private set; }

        public IExecuteVersionSpecificStartupOperationBehavior Behavior { get; private set; }

        public void Execute()
        {
            Behavior.Execute();
        }

        public abstract IExecuteVersionSpecificStartupOperationBehavior CreateDisplayMessageBehavior();
        public abstract IExecuteVersionSpecificStartupOperationBehavior CreateExecuteProgramBehavior();
        public abstract IExecuteVersionSpecificStartupOperationBehavior CreateExitInterActionBehavior();
        public abstract IExecuteVersionSpecificStartupOperationBehavior CreateMinimumVersionBehavior();
        public abstract IExecuteVersionSpecificStartupOperationBehavior CreateSingleUserBehavior();
    }
}
