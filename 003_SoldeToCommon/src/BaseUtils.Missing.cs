using System;

namespace SoldeTo.Common
{
    public static partial class BaseUtils
    {
        /// <summary>Passed by reference for the optional arguments of Word calls.</summary>
        public static object InvokeMissing = Type.Missing;
        public static object missing = Type.Missing;
    }
}
