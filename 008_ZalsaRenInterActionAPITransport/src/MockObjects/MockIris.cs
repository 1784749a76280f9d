namespace ZalsaRen.InterAction.API.Transport.MockObjects
{
    /// <summary>
    /// Do not remove this class. This interface is necessary for FoundationCache
    /// since WsdlCreationEngine only examines the interface and not the class.
    /// </summary>
    public interface MockIris
    {
        /// <summary>
        /// Text.
        /// </summary>
        string Text { get; set; }
    }
}
