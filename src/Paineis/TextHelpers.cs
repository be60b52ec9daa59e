using System.Windows.Forms;

namespace SELTEZA
{
    public static class TextHelpers
    {
        /// <summary>
        /// Codes below this one have a glyph in the bitmap fonts (asmFonts: 221 per font).
        /// </summary>
        public const int FontGlyphs = 221;

        /// <summary>
        /// True when every character is printable and drawn by the bitmap fonts: ' ' to '~' and
        /// U+00A0 to U+00DC. An empty text is Latin.
        /// </summary>
        public static bool isLatin(string text)
        {
            if (text == null) return true;
            foreach (char c in text)
                if (c < ' ' || (c > '~' && c < '\u00A0') || c >= FontGlyphs)
                    return false;
            return true;
        }

        /// <summary>
        /// Right to left when the text holds a Hebrew or Arabic letter.
        /// </summary>
        public static RightToLeft RTL(string text)
        {
            if (text != null)
                foreach (char c in text)
                    if ((c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF'))
                        return RightToLeft.Yes;
            return RightToLeft.No;
        }
    }
}
