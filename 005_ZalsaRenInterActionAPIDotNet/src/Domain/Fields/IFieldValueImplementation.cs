namespace ZalsaRen.InterAction.API.DotNet.Domain.Fields
{
    /// <summary>
    /// Implemented by each field value type so its value can be set, turned into a parameter string
    /// and checked for pending updates.
    /// </summary>
    internal interface IFieldValueImplementation
    {
        /// <summary>
        /// Sets the Value property.
        /// </summary>
        /// <param name="value"></param>
        void SetValue(object value);

        /// <summary>
        /// Gets the value as a string.
        /// </summary>
        /// <returns>The value as a string version suitable for use in a name/value operation parameter.</returns>
        string GetValueAsString();

        /// <summary>
        /// Gets or sets the underlying value for display for the type.
        /// </summary>
        string DisplayValue { get; set; }

        /// <summary>
        /// Indicates whether the value is transportable or not.
        /// </summary>
        bool IsTransportableValue { get; }

        /// <summary>
        /// Gets a value indicating whether a value update is needed or not.
        /// </summary>
        /// <returns></returns>
        bool IsUpdateNeeded();
    }
}
