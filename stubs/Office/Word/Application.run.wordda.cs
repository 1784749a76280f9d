// Stands in for Word's Application.Run (Microsoft.Office.Interop.Word): runs a macro by name. Word's macros
// live in templates; here a host registers each macro it provides under its name.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        /// <summary>The macros the host provides, by name (case does not matter).</summary>
        public Dictionary<string, Func<object[], object>> Macros { get; } = new Dictionary<string, Func<object[], object>>(StringComparer.OrdinalIgnoreCase);

        public dynamic Run(string MacroName, params object[] Args)
        {
            if (MacroName == null || !Macros.TryGetValue(MacroName, out var macro))
                throw new COMException("Unable to run the specified macro.", unchecked((int)0x800A1066));
            return macro(Args);
        }
    }
}
