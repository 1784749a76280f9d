using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalsaRen.InterAction.API.Common
{
    /// <summary>
    /// Walks the public properties of an object that carry a DataMember attribute, calling back per
    /// property and recursing into class-typed values through a fresh visitor that shares the same
    /// property stack.
    /// </summary>
    public abstract class AbstractTransportPropertyVisitor: ITransportPropertyVisitor
    {
        #region protected properties

        protected Stack<PropertyInfo> PropertyStack { get; private set; } // Stack of PropertyInfo that represent this particular hierarchy
        protected PropertyInfo CurrentProperty { get 
            {
                // Throws if the stack is empty, so only valid while a property is being visited.
                return PropertyStack.Peek();
            }
        }
        protected object CurrentObject { get; private set; }    // Object associated with current property in the visitor (CurrentProperty)
        protected object CurrentValue { get; private set; }     // object value, could be the CurrentObject or part of CurrentObject
        protected DataMemberAttribute CurrentDataMemberAttribute { get; private set; }

        /// <summary>
        /// Joins the stack from root to leaf with dots, for example a stack holding Address then
        /// City gives "Address.City"; an empty stack gives an empty string.
        /// </summary>
        protected String CurrentPropertyPath
        {
            get
            {
                String sep = "";
                StringBuilder path = new StringBuilder();
                // Reverse is needed because a stack enumerates from the most recently pushed item.
                foreach (PropertyInfo pi in PropertyStack.Reverse())
                {
                    path.Append(sep);
                    sep = ".";
                    path.Append(pi.Name);
                }

                return path.ToString();
            }
        }
        #endregion

        public AbstractTransportPropertyVisitor()
        {
        }
       
        #region public methods 
        public void VisitProperties(Object obj)
        {
            // Overloaded
            VisitProperties(new Stack<PropertyInfo>(), obj);
        }

        public abstract void VisitBasicProperty(TransportPropertyAttribute attribute);
        public abstract void VisitEnumProperty(EnumPropertyAttribute attribute);
        public abstract void VisitContactIdProperty(ContactIdPropertyAttribute attribute);

        #endregion public methods 

        #region protected methods

        /// <summary>
        /// The stack is taken by reference, not copied, so nested visitors push and pop on the same
        /// stack as their parent.
        /// </summary>
        protected void VisitProperties(Stack<PropertyInfo> propertyStack, object obj)
        {
            CurrentObject = obj;
            PropertyStack = propertyStack;
            
            // Now visit the current object
            VisitObjectProperties(obj);
        }        

        protected virtual void BeginListProperty(IEnumerable list) { }
        protected virtual void EndListProperty() { }

        // Method needs to be overrriden to return new visitor for current property setup
        protected abstract AbstractTransportPropertyVisitor NewVisitorForCurrentProperty();
        #endregion protected methods

        #region private properties and methodds
        /// <summary>
        /// Visits only the declared public properties of CurrentObject; the parameter is not read.
        /// </summary>
        private void VisitObjectProperties(object o)
        {
            // Visit the properties on the current object
            // view all the properites on the object pointed to by currenObject.
            // find all with our desired attribute and then operate on it
            PropertyInfo[] props = CurrentObject.GetType().GetProperties();
            TransportPropertyAttribute propAttr;

            foreach (PropertyInfo propInfo in props)
            {
                // All transport objects will have a Data Contract atteribute with any propertys being tagged with a Data Member attribute
                // (If a property is not tagged with a Data Member it will not be visited)
                DataMemberAttribute dataMemberAttr = GetPropertyAttribute<DataMemberAttribute>(propInfo);
                if (dataMemberAttr == null) continue; // No data member attribute on this property                

                // Visit this property
                CurrentDataMemberAttribute = dataMemberAttr;
                // Every push here is matched by the pop at the end of the loop body, so the stack
                // is back to its entry depth after each property.
                PropertyStack.Push(propInfo);       // Push the current property info on the stack
                CurrentValue = propInfo.GetValue(CurrentObject, null);
                propAttr = GetPropertyAttribute<TransportPropertyAttribute>(propInfo);

                // String implements IEnumerable over its characters, so it is excluded to keep it
                // a single basic value.
                if ((propInfo.PropertyType != typeof(string)) && typeof(IEnumerable).IsAssignableFrom(propInfo.PropertyType))
                {
                    // BeginListProperty and EndListProperty are called even when the collection is
                    // null, so overrides must accept a null list.
                    IEnumerable list = (IEnumerable)CurrentValue;
                    BeginListProperty(list);

                    // Visit each item in the collection
                    if (CurrentValue != null)
                    {
                        foreach (Object obj in list)
                        {
                            // Each element replaces CurrentValue, so the callback sees one item at
                            // a time under the same property path.
                            CurrentValue = obj;
                            VisitPropertyAndSubProperties(propAttr);
                        }
                    }
                    EndListProperty();

                }
                else 
                {
                    VisitPropertyAndSubProperties(propAttr);
                }

                PropertyStack.Pop();    // Pop the property info off our stack
            }
        } 

        /// <summary>
        /// The child visitor is created before the callback runs but only walks the value after it,
        /// so the callback for a property always comes before the callbacks for its sub-properties.
        /// </summary>
        private void VisitPropertyAndSubProperties(TransportPropertyAttribute propAttr)
        {
            AbstractTransportPropertyVisitor newVisitor = null;
            if (IsObjectValue(CurrentValue)) newVisitor = this.NewVisitorForCurrentProperty(); 
            
            if (propAttr != null)  propAttr.VisitProperty(this);
            else this.VisitBasicProperty(null);

            // The nested walk reassigns PropertyStack and CurrentObject only on the new visitor,
            // so this visitor's loop state is unchanged afterward.
            if (newVisitor != null) newVisitor.VisitProperties(this.PropertyStack, CurrentValue); 
        }

        /// <summary>
        /// True only for non-null, non-string reference types, which are the values that get walked
        /// into.
        /// </summary>
        private bool IsObjectValue(Object val)
        {
            if (val == null) return false;
            if (val is String) return false;       // Its an object but don't count .Net string as an object

            Type tp = val.GetType();
            if (!tp.IsClass) return false;        // If not a class, not an object.
            
            // false if a nullable value type
            if (tp.IsGenericType)
            {
                Type gtd = tp.GetGenericTypeDefinition();
                // A boxed nullable value reports its underlying value type and already fails the
                // class check, so this branch is only a guard.
                if (gtd == typeof(Nullable<>)) return false;
            }

            return true;
        }

        /// <summary>
        /// Inherited attributes count too, and when several match, the first one returned by
        /// reflection is used.
        /// </summary>
        private TAttribute GetPropertyAttribute<TAttribute>(PropertyInfo propInfo) where TAttribute : Attribute
        {
            // See if the current property has the right attribute on it
            var match = propInfo.GetCustomAttributes(true).FirstOrDefault(attr => attr is TAttribute);
            return (TAttribute)match;
        }
        #endregion
    }
}
