/*
 * Wraps a value of T as a string, so a data contract can carry text that names no member of T, and
 * converts it back to T on demand. Construction from T stores T.ToString(); construction from text
 * stores it as given. TryParse checks the text against T's names before calling Parse, so an
 * unknown name yields false instead of an exception; IsValid and IsValidValue build on TryParse.
 * When T is not an enum, both the check and the conversion go by reflection to T's public static
 * IsValidValue(string) and Parse(string), the pair ProjectSortFields provides.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;


namespace ZalsaRen.InterAction.API.Common.Enumeration
{
	[DataContract(Name = "ExtensibleEnum", Namespace = "http://www.interaction.com/v1.0/API/Transport")]
	public class ExtensibleEnum<T>
	{
		private string m_value;

		#region Construction

		public ExtensibleEnum(T enumValue)
		{
			this.SetFromEnum(enumValue);
		}

		public ExtensibleEnum(string sValue)
		{
			Value = sValue;
		}

		#endregion

		#region Public Properties

		[DataMember]
		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

        #endregion

        #region Public Methods

        public bool TryParse(out T result)
        {
            if (m_value != null)
            {
                // For a [Flags] enum the text may combine names with commas, and each piece must
                // be a known name. Example: "Read, Write" splits into "Read" and " Write", and the
                // second passes after trimming; "Read,," fails on its empty pieces.
                if (EnumHasFlagsAttribute())
                {
                    string[] valueNames = m_value.Split(',');
                    if (AllValueNamesArePresentInEnum(valueNames))
                    {
                        result = Parse();
                        return true;
                    }
                }
                else
                {
                    if (ValueNameIsPresentInEnum(m_value))
                    {
                        result = Parse();
                        return true;
                    }
                }
            }
            result = default(T);
            return false;
        }


		public static T Parse(string s)
		{
			if(typeof(T).IsEnum)
			{
			   // Case is ignored here, which matches the case-insensitive name check in
			   // ValueNameIsPresentInEnum.
			   return (T)Enum.Parse(typeof(T), s, true);
			}

			object[] invokeArgs = new object[] { s };

			// The target object is null, so Parse must be a static method on T that takes one
			// string.
			return (T) typeof(T).InvokeMember("Parse",
				                   BindingFlags.InvokeMethod,
				                   null,
				                   null,
				                   invokeArgs);
		}

		public T Parse()
		{
			return Parse(m_value);
		}

        public bool IsValid()
        {
            T result;
            return TryParse(out result);
        }

        public static bool IsValidValue(string s)
        {
			ExtensibleEnum<T> ee = new ExtensibleEnum<T>(s);

            return ee.IsValid();
        }

		public override string ToString()
		{
			return m_value;
		}

		public void SetFromEnum(T enumValue)
		{
			m_value = enumValue.ToString();
		}

		public Type GetEnumeratedType()
		{
			return typeof(T);
		}
        #endregion

        #region Private Methods

        private bool EnumHasFlagsAttribute()
        {
            foreach (Attribute attrib in Attribute.GetCustomAttributes(typeof(T)))
            {
                if (attrib is FlagsAttribute)
                {
                    return true;
                }
            }
            return false;
        }
        
        private static bool AllValueNamesArePresentInEnum(string[] prospectiveValueNames)
        {
            foreach (var valueName in prospectiveValueNames)
            {
                if (!ValueNameIsPresentInEnum(valueName))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool ValueNameIsPresentInEnum(string prospectiveValueName)
        {
            if (!string.IsNullOrEmpty(prospectiveValueName))
            {
                if (typeof(T).IsEnum)
                {
                    string[] valueNames = Enum.GetNames(typeof(T));
                    foreach (var valueName in valueNames)
                    {
                        // Trim lets names padded with spaces match, and the comparison ignores
                        // case, so "read" matches "Read".
                        if (valueName.Equals(prospectiveValueName.Trim(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // The text reaches T's own validator untrimmed.
                    var invokeArgs = new object[] {prospectiveValueName};
                    return (bool) typeof(T).InvokeMember("IsValidValue", BindingFlags.InvokeMethod ,null,null, invokeArgs);
                }

            }
            return false;
        }
        #endregion

    }
}
