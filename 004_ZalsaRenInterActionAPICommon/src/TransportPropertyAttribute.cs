using System;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Identifies the properties that should be visited by the ITransportPropertyVisitor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TransportPropertyAttribute : Attribute
    {
        /// <summary>
        /// The default value this property will be initialized to.
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// This function should be overridden and should call the corresponding Visit... function
        /// of the ITransportPropertyVisitor object. For TransportPropertyAttribute itself, call
        /// VisitBasicProperty.
        /// </summary>
        /// <param name="visitor"></param>
        public virtual void VisitProperty(ITransportPropertyVisitor visitor)
        {
            // This is the basic case of the visitor dispatch. A subclass must override this method
            // so the visitor reaches its specific Visit method. Without an override, the subclass
            // is visited as a basic property.
            visitor.VisitBasicProperty(this);
        }
    }
}
