using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalsaRen.InterAction.API.DotNet
{
    /// <summary>
    /// Class for providing support for sending notifications of property changes. This is primary used within the view models of the MVVM pattern to 
    /// notify the controls in the view of property changes through bindings.
    /// </summary>
    public abstract class PropertyNotifyObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNotifyObject"/> class.
        /// </summary>
        public PropertyNotifyObject()
        {
            // Notifications are on by default.
            this.EventsEnabled = true;
        }

        /// <summary>
        /// Internal memory cache of event arguments used across sub-classes.
        /// </summary>
        private static readonly Dictionary<string, PropertyChangedEventArgs> m_eventArgCache;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static PropertyNotifyObject()
        {
            m_eventArgCache = new Dictionary<string, PropertyChangedEventArgs>();
        }

        /// <summary>
        /// Gets the <see cref="PropertyChangedEventArgs"/> for the specified property name. 
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns><see cref="PropertyChangedEventArgs"/> for the property.</returns>
        /// <exception cref="ArgumentException"><paramref name="propertyName"/> cannot be null or empty. </exception>
        private static PropertyChangedEventArgs GetPropertyChangedEventArgs(string propertyName)
        {
            // This check only runs when the handler has subscribers. An empty name raises no error
            // while nothing is subscribed.
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentException("propertyName cannot be null or empty.");
            }

            // The cache is static and shared by every instance and subclass, so all lookups and
            // additions are serialized. Entries are never removed, and each distinct name keeps
            // one reused args object.
            lock (typeof(PropertyNotifyObject))
            {
                if (!m_eventArgCache.ContainsKey(propertyName))
                {
                    m_eventArgCache.Add(propertyName, new PropertyChangedEventArgs(propertyName));
                }

                return m_eventArgCache[propertyName];
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies all subscribers that the specified property name has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void NotifyPropertyChanged(String propertyName)
        {
            // While notifications are off, neither the event nor AfterPropertyChanged runs.
            // SetValue still stores the new value in the field.
            if (this.EventsEnabled)
            {
                // Copying the handler first means an unsubscribe between the null check and the
                // call cannot leave a null delegate.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, GetPropertyChangedEventArgs(propertyName));
                }

                // This runs even when nothing is subscribed.
                this.AfterPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Gets or sets a value which represents whether change notifications are enabled or not
        /// </summary>
        /// <value><c>true</c> if events are enabled, otherwise <c>false</c>.</value>
        internal bool EventsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Helper method to set a property value and to notify property listeners.  Uses
	    /// EqualityComparer{T} to determine if the property value has changed.  If it has,
	    /// the backing field is set to the new value and registered listeners are notified.
	    /// </summary>
	    /// <typeparam name="T">Any data type.</typeparam>
	    /// <param name="propertyName">(required) Name of the property that is being set, usually retrieved from nameof(...).</param>
	    /// <param name="field">(ref, required) Backing field.</param>
	    /// <param name="value">(required) New property value.</param>
        internal void SetValue<T>(String propertyName, ref T field, T value)
        {
            // Two nulls count as equal here, so setting null over null leaves the field as it is
            // and sends no notice.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                NotifyPropertyChanged(propertyName);
            }
            else
            {
                // We need to explicitly check if these are both loadable objects and if the load status has changed.  Even if the
                // values are the same, we might need to let the binding system know that something has changed.
                ZalsaRen.InterAction.API.DotNet.Domain.LoadableObject l = field as ZalsaRen.InterAction.API.DotNet.Domain.LoadableObject;
                ZalsaRen.InterAction.API.DotNet.Domain.LoadableObject r = value as ZalsaRen.InterAction.API.DotNet.Domain.LoadableObject;

                // Values the comparer calls equal can still differ in load state. The field is
                // then replaced so it holds the instance with the new status, and listeners are
                // told. This only happens when both values are loadable objects.
                if (l != null && r != null && l.LoadStatus != r.LoadStatus)
                {
                    field = value;
                    NotifyPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Performs actions after the specified property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void AfterPropertyChanged(String propertyName)
        {
        }
    }
}
