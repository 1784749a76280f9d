// Stands in for Word's Application.FontNames (Microsoft.Office.Interop.Word): the names of the fonts
// installed on this machine; and for a Word window's place on the screen, in points, as the host sets it.
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        public FontNames FontNames => new FontNames();
    }

    public partial class Window
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class FontNames : IEnumerable
    {
        private readonly List<string> names;

        public FontNames()
        {
            using (var fonts = new InstalledFontCollection())
                names = fonts.Families.Select(f => f.Name).ToList();
        }

        public int Count => names.Count;
        public string this[int Index] => names[Index - 1];
        public IEnumerator GetEnumerator() => names.GetEnumerator();
    }
}
