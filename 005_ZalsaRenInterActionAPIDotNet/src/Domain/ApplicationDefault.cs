using ZalsaRen.InterAction.API.Common.Enumeration.Data;
using System;
using Interface.Foundation.Common;

namespace ZalsaRen.InterAction.API.DotNet.Domain {
    /// <summary>
    /// A named application setting whose value may come from the database or from a local override.
    /// </summary>
    public class ApplicationDefault : DomainObject, IBasicObject {
        /// <summary>
        /// The name of the app default
        /// </summary>
        public string Name {
            get;
            set;
        }
        /// <summary>
        /// The value of the app default. When the default has local override the override will be returned 
        /// </summary>
        public string Value {
            get {
                // The override wins only when overrides are allowed and one is present; an
                // override of null falls back to DatabaseValue.
                if (AllowLocalOverride && (OverrideValue != null)) {
                    return OverrideValue;
                }
                return DatabaseValue;
            }
            set {
                // Writes the database value only, so when an override applies, reading Value back
                // can return something else.
                DatabaseValue = value;
            }
        }

        /// <summary>
        /// When the <code>DataType</code> is set to a value other than <code>DomainId</code> or
        /// <code>Library</code> an argument exception will be thrown on GET calls.
        /// 
        /// Returns the value as a DomainId for ApplicationDefaults with a datatype of 
        /// DomainId or Library.
        /// </summary>
        public DomainId ValueAsDomainId {
            get {
                if (DataType != ApplicationDefaultDataType.DomainId &&
                    DataType != ApplicationDefaultDataType.Library) {
                    throw new ArgumentException("Value is not compatible with DomainId");
                }
                // Replace delimiter 
                string strDomainId = Value.Replace("~", "/");
                return DomainId.Parse(strDomainId);
            }
            set {
                // There may be unique cases where this breaks because we don't
                // know the exact schema for DomainId and the various IDs that
                // can be built into a DomainId. For the purposes of this API
                // however this delimter should not cause any issues.
                string strDomainId = value.ToString().Replace("/", "~");
                Value = strDomainId;
            }
        }

        public string DatabaseValue {
            get;
            internal set;
        }

        public string OverrideValue {
            get;
            internal set;
        }

        /// <summary>
        /// The out of the box value for the app default from the table definition.
        /// </summary>
        public string OutOfBoxValue {
            get;
            set;
        }

        public ApplicationDefaultDataType DataType {
            get;
            set;
        }

        public ApplicationDefaultCategory Category {
            get;
            set;
        }

        public bool AllowLocalOverride {
            get;
            set;
        }

        public override string ToString() {
            return Value;
        }
    }
}
