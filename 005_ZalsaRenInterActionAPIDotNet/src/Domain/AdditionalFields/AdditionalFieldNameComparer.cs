using System;
using System.Collections.Generic;

namespace ZalsaRen.InterAction.API.DotNet.Domain.AdditionalFields
{
    /// <summary>
    /// A generic comparer that can be used to compare additional fields
    /// based on their names.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class AdditionalFieldNameComparer<T> : IComparer<T>
        where T : AdditionalField
    {
        /// <summary>
        /// Compare the fields based on names.
        /// </summary>
        public int Compare(T x, T y)
        {
            // Nulls sort before any field, and two nulls are equal, so sorting a list that
            // contains nulls does not throw.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            if (y == null)
            {
                return 1;
            }

            // Throws if either field's Definition or Definition.Name is null; the comparison uses
            // the current culture and is case-sensitive.
            return x.Definition.Name.CompareTo(y.Definition.Name);
        }
    }

    /// <summary>
    /// If Additional fields on Contact are not strongly typed comparer class which comparers ContactAdditionalField.
    /// </summary>
    internal class ContactAdditionalFieldNameComparer : AdditionalFieldNameComparer<ContactAdditionalField>
    {
    }

    /// <summary>
    /// If Additional fields on User are not strongly typed comparer class which comparers UserContactAdditionalField.
    /// </summary>
    public class UserContactAdditionalField : ContactAdditionalField
    {
    }
}
