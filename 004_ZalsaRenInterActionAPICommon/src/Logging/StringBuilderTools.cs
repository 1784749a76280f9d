using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalsaRen.InterAction.API.Common.Logging
{
    /// <summary>
    /// Class used to append variou name value pairs to a single string.
    /// </summary>
    public static class StringBuilderTools
    {
        /// <summary>
        /// Append a value to a StringBuilder.
        /// </summary>
        /// <param name="builder">StringBuilder(?) to append name value pair to.</param>
        /// <param name="obj">value to be appended.</param>
        /// <param name="objectName">Name to be appended.</param>
        /// <param name="useBrackets"> Indicates whether brackets should or should not be used to bracket the value object.</param>
        public static void Append(this StringBuilder builder, object obj, string objectName, BracketIndicator useBrackets = BracketIndicator.UseBrackets)
        {
            // A separator is added only when the builder already has text, so the first pair has
            // no leading comma. Text appended by other code also triggers it.
            if (builder.Length != 0)
            {
                builder.Append(", ");
            }

            builder.Append(objectName);

            builder.Append("=");

            // Null is written as <null> without brackets, even when brackets are requested.
            if (obj == null)
            {
                builder.Append("<null>");
            }
            else
            {
                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("[");
                }

                builder.Append(obj.ToString());

                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("]");
                }
            }
        }



        /// <summary>
        /// Append a value to a StringBuilder.
        /// </summary>
        /// <param name="builder">StringBuilder(?) to append name value pair to.</param>
        /// <param name="obj">value to be appended.</param>
        /// <param name="objectName">Name to be appended.</param>
        /// <param name="useBrackets"> Indicates whether brackets should or should not be used to bracket the value object.</param>
        public static void Append(this StringBuilder builder, bool? obj, string objectName, BracketIndicator useBrackets = BracketIndicator.UseBrackets)
        {
            if (builder.Length != 0)
            {
                builder.Append(", ");
            }

            builder.Append(objectName);

            builder.Append("=");

            // Same layout as the object overload; for example, true with brackets gives
            // "Flag=[True]".
            if (!obj.HasValue)
            {
                builder.Append("<null>");
            }
            else
            {
                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("[");
                }

                builder.Append(obj.Value.ToString());

                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("]");
                }
            }
        }

        /// <summary>
        /// Append a nullable value to a StringBuilder.
        /// </summary>
        /// <param name="builder">StringBuilder(?) to append name value pair to.</param>
        /// <param name="obj">value to be appended.</param>
        /// <param name="objectName">Name to be appended.</param>
        /// <param name="useBrackets"> Indicates whether brackets should or should not be used to bracket the value object.</param>
        public static void Append<T>(this StringBuilder builder, T? obj, string objectName, BracketIndicator useBrackets = BracketIndicator.UseBrackets) where T : struct
        {
            if (builder.Length != 0)
            {
                builder.Append(", ");
            }

            builder.Append(objectName);

            builder.Append("=");

            // A nullable with no value prints <null> unbracketed, matching the object overload.
            if (!obj.HasValue)
            {
                builder.Append("<null>");
            }
            else
            {
                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("[");
                }

                builder.Append(obj.Value.ToString());

                if (useBrackets == BracketIndicator.Yes)
                {
                    builder.Append("]");
                }
            }
        }

        /// <summary>
        /// Append a value to a StringBuilder.
        /// </summary>
        /// <param name="builder">StringBuilder(?) to append name value pair to.</param>
        /// <param name="obj">value to be appended.</param>
        /// <param name="objectName">Name to be appended.</param>
        /// <param name="useBrackets"> Indicates whether brackets should or should not be used to bracket the value object.</param>
        public static void Append<T>(this StringBuilder builder, T obj, string objectName, BracketIndicator useBrackets = BracketIndicator.UseBrackets)
        {
            if (builder.Length != 0)
            {
                builder.Append(", ");
            }

            builder.Append(objectName);

            builder.Append("=");

            // Unlike the other overloads, the brackets here also wrap null: "X=[<null>]".
            if (useBrackets == BracketIndicator.Yes)
            {
                builder.Append("[");
            }

            // For value types T this is never true, so the value's ToString is always used.
            if (obj == null)
            {
                builder.Append("<null>");
            }
            else
            {
                builder.Append(obj.ToString());
            }

            if (useBrackets == BracketIndicator.Yes)
            {
                builder.Append("]");
            }
        }

        /// <summary>
        /// Append a list of objects to a StringBuilder.
        /// </summary>
        /// <param name="builder">StringBuilder(?) to append name value pair to.</param>
        /// <param name="objects">Objects to be appended.</param>
        /// <param name="listName">Name of the list.</param>
        /// <param name="objectName">Name to be appended.</param>
        /// <param name="useBracketsForObject"> Indicates whether brackets should or should not be used to bracket the value object.</param>
        public static void AppendList<T>(this StringBuilder builder, IList<T> objects, string listName, string objectName, BracketIndicator useBracketsForObject = BracketIndicator.UseBrackets)
        {
            if (builder.Length != 0)
            {
                builder.Append(", ");
            }

            builder.Append(listName);

            // A null list gives "Items=<null>", and an empty list gives "Items={}".
            if (objects == null)
            {
                builder.Append("=<null>");
            }
            else
            {
                builder.Append("={");

                bool firstTime = true;

                foreach (T obj in objects)
                {
                    if (!firstTime)
                    {
                        builder.Append(", ");
                    }

                    // Each element repeats objectName; for example, list {1, null} with listName
                    // "Ids", objectName "Id" and brackets gives "Ids={Id=[1], Id=<null>}".
                    builder.Append(objectName);

                    builder.Append("=");

                    if (obj == null)
                    {
                        builder.Append("<null>");
                    }
                    else
                    {

                        if (useBracketsForObject == BracketIndicator.Yes)
                        {
                            builder.Append("[");
                        }

                        builder.Append(obj.ToString());

                        if (useBracketsForObject == BracketIndicator.Yes)
                        {
                            builder.Append("]");
                        }
                    }

                    firstTime = false;
                }

                builder.Append("}");
            }
        }
    }
}
