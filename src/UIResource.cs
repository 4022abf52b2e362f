using System.Drawing;

namespace GetLyrics {
    // The list's pictures, read from images embedded in the assembly. select.png is a
    // placeholder for the missing art: a blank picture of one plain colour, one row high.
    public class UIResource {
        public static Bitmap select = new Bitmap(typeof(UIResource).Assembly.GetManifestResourceStream("select.png"));
    }
}
