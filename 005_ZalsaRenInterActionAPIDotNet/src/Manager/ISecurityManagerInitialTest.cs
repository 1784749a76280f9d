namespace ZalsaRen.InterAction.API.DotNet.Manager
{
    /// <summary>
    /// Defines tests that should be executed after initial connection with API server.
    /// </summary>
    internal interface ISecurityManagerInitialTest
    {
        /// <summary>
        /// Executes the test in order to determine whether a secure connection can be established.
        /// </summary>
        /// <returns></returns>
        bool? Execute();

        /// <summary>
        /// Checks the test has passed.
        /// </summary>
        /// <returns></returns>
        bool Passed();
    }
}
