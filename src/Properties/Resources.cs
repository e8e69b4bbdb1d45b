using System.Drawing;

namespace dravalio.schoolmaster.month_gongmun.Properties
{
    /// <summary>
    /// The form's images. The original art is not part of this module: each image is a blank
    /// placeholder of the right size.
    /// </summary>
    internal class Resources
    {
        static Bitmap blank(int w, int h)
        {
            return new Bitmap(w, h);
        }

        internal static Bitmap today5 { get { return blank(16, 16); } }
        internal static Bitmap blue02_next { get { return blank(24, 24); } }
        internal static Bitmap blue02_next_c { get { return blank(24, 24); } }
        internal static Bitmap blue02_next_g { get { return blank(24, 24); } }
        internal static Bitmap blue02_back { get { return blank(24, 24); } }
        internal static Bitmap blue02_back_c { get { return blank(24, 24); } }
        internal static Bitmap blue02_back_g { get { return blank(24, 24); } }
    }
}
