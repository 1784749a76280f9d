namespace ZalsaRen.InterAction.API.DotNet.Domain
{
    /// <summary>
    /// Marks an object that stands in for another domain object.
    /// </summary>
    public interface IObjectProxy
    {
    }
}
