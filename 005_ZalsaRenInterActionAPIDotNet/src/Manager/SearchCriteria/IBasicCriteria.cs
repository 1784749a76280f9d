namespace ZalsaRen.InterAction.API.DotNet.Manager.SearchCriteria
{
    /// <summary>
    /// Marks a class as search criteria that a client cache can be keyed on.
    /// </summary>
    public interface IBasicCriteria
    {
    }
}
