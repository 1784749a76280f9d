namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// XML namespaces of the product's data contracts.
    /// </summary>
    public static class Namespace
    {
        public const string PRODUCT = "http://www.crmservice.example/v1.0/API";
    }
}
