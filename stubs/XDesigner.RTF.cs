// Stand-in for the XDesigner.RTF library, which can't be had here: reads an RTF text into its
// runs of text (with their colour, font and size) and its pictures, in reading order.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace XDesigner.RTF
{
    public class RTFDomElement { }

    public class RTFFormat
    {
        public Color TextColor = Color.Black;
        public string FontName;
        public float FontSize = 12;
    }

    public class RTFDomText : RTFDomElement
    {
        public string Text;
        public RTFFormat Format;
    }

    /// <summary>A picture; Width is its \picw value.</summary>
    public class RTFDomImage : RTFDomElement
    {
        public int Width;
        public int Height;
    }

    public class RTFDomDocument
    {
        public List<RTFDomElement> Elements = new List<RTFDomElement>();

        private enum Dest { Text, Skip, Fonts, Colors, Pict }

        private class State
        {
            public Dest Dest = Dest.Text;
            public int Font = -1, Size = 24, Color = 0, Uc = 1;
            public State Copy() { return (State)MemberwiseClone(); }
        }

        private static readonly HashSet<string> skipped = new HashSet<string> {
            "stylesheet", "info", "header", "footer", "headerl", "headerr", "footerl", "footerr",
            "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "themedata",
            "colorschememapping", "latentstyles", "datastore", "fldinst", "object", "nonshppict" };

        private Dictionary<int, string> fonts = new Dictionary<int, string>();
        private List<Color> colors = new List<Color>();
        private StringBuilder run = new StringBuilder();
        private RTFFormat runFormat;
        private int defaultFont = 0;
        private Encoding encoding = Encoding.GetEncoding(1252);

        public void LoadRTFText(string rtf)
        {
            Elements.Clear(); fonts.Clear(); colors.Clear(); run.Clear();
            Stack<State> stack = new Stack<State>();
            State st = new State();
            StringBuilder fontName = new StringBuilder();
            int fontEntry = 0, red = 0, green = 0, blue = 0, picw = 0, pich = 0, skipChars = 0;
            bool ignorable = false;
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { stack.Push(st); st = st.Copy(); continue; }
                if (c == '}')
                {
                    if (st.Dest == Dest.Pict && (stack.Count == 0 || stack.Peek().Dest != Dest.Pict))
                    {
                        Flush();
                        Elements.Add(new RTFDomImage { Width = picw, Height = pich });
                    }
                    if (st.Dest == Dest.Fonts && fontName.Length > 0) { fonts[fontEntry] = fontName.ToString().Trim(); fontName.Clear(); }
                    if (stack.Count > 0) st = stack.Pop();
                    continue;
                }
                if (c == '\r' || c == '\n') continue;
                string text = null;
                if (c == '\\' && i + 1 < rtf.Length)
                {
                    char n = rtf[++i];
                    if (char.IsLetter(n))
                    {
                        int s = i;
                        while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                        string word = rtf.Substring(s, i - s);
                        int p = i;
                        if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
                        int? arg = p < i ? int.Parse(rtf.Substring(p, i - p)) : (int?)null;
                        if (i >= rtf.Length || rtf[i] != ' ') i--;
                        if (ignorable) { ignorable = false; st.Dest = Dest.Skip; }
                        if (st.Dest == Dest.Skip) continue;
                        switch (word)
                        {
                            case "fonttbl": st.Dest = Dest.Fonts; break;
                            case "colortbl": st.Dest = Dest.Colors; break;
                            case "pict": st.Dest = Dest.Pict; picw = pich = 0; break;
                            case "picw": picw = arg ?? 0; break;
                            case "pich": pich = arg ?? 0; break;
                            case "deff": defaultFont = arg ?? 0; break;
                            case "ansicpg": try { encoding = Encoding.GetEncoding(arg ?? 1252); } catch (Exception) { } break;
                            case "f": if (st.Dest == Dest.Fonts) fontEntry = arg ?? 0; else st.Font = arg ?? 0; break;
                            case "fs": st.Size = arg ?? 24; break;
                            case "cf": st.Color = arg ?? 0; break;
                            case "plain": st.Size = 24; st.Color = 0; break;
                            case "red": red = arg ?? 0; break;
                            case "green": green = arg ?? 0; break;
                            case "blue": blue = arg ?? 0; break;
                            case "uc": st.Uc = arg ?? 1; break;
                            case "u": text = ((char)((arg ?? 0) < 0 ? arg + 65536 : arg)).ToString(); skipChars = st.Uc; break;
                            case "tab": text = "\t"; break;
                            default: if (skipped.Contains(word)) st.Dest = Dest.Skip; break;
                        }
                        if (text == null) continue;
                        Append(st, text);
                        continue;
                    }
                    if (n == '*') { ignorable = true; continue; }
                    if (n == '\'' && i + 2 < rtf.Length)
                    {
                        byte b = Convert.ToByte(rtf.Substring(i + 1, 2), 16);
                        i += 2;
                        if (skipChars > 0) { skipChars--; continue; }
                        text = encoding.GetString(new byte[] { b });
                    }
                    else if (n == '~') text = "\u00A0";
                    else if (n == '\\' || n == '{' || n == '}') text = n.ToString();
                    else continue;
                }
                else
                {
                    if (skipChars > 0) { skipChars--; continue; }
                    text = c.ToString();
                }
                switch (st.Dest)
                {
                    case Dest.Fonts:
                        if (text == ";") { fonts[fontEntry] = fontName.ToString().Trim(); fontName.Clear(); }
                        else fontName.Append(text);
                        break;
                    case Dest.Colors:
                        if (text == ";") { colors.Add(Color.FromArgb(red, green, blue)); red = green = blue = 0; }
                        break;
                    case Dest.Text:
                        Append(st, text);
                        break;
                }
            }
            Flush();
        }

        private void Append(State st, string text)
        {
            if (st.Dest != Dest.Text) return;
            string name;
            if (!fonts.TryGetValue(st.Font < 0 ? defaultFont : st.Font, out name)) name = SystemFonts.DefaultFont.Name;
            // \cf0 is the automatic colour; the first colour table entry is left empty for it
            Color color = st.Color > 0 && st.Color < colors.Count ? colors[st.Color] : Color.Black;
            if (runFormat == null || runFormat.FontName != name || runFormat.FontSize != st.Size / 2f || runFormat.TextColor != color)
            {
                Flush();
                runFormat = new RTFFormat { FontName = name, FontSize = st.Size / 2f, TextColor = color };
            }
            run.Append(text);
        }

        private void Flush()
        {
            if (run.Length > 0) Elements.Add(new RTFDomText { Text = run.ToString(), Format = runFormat });
            run.Clear();
            runFormat = null;
        }
    }
}
