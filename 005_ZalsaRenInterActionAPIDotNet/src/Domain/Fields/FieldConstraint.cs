namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// The base class that defines parameters common to all additional field constraint types
    /// </summary>
    public abstract class FieldConstraint : UpdateableObject
    {
    }
}
