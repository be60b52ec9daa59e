// Stand-in for the Itenso RTF library, which can't be had here: the parse, interpret and
// convert chain that Mensagem.SerializeXML calls, with the RTF-to-HTML work handed on to the
// RtfPipe package.
using System.Collections.Generic;

namespace Itenso.Rtf
{
    public interface IRtfGroup { string Rtf { get; } }
    public interface IRtfParserListener { void Parsed(string rtf); }
    public interface IRtfDocument { string Rtf { get; } }
}

namespace Itenso.Rtf.Parser
{
    public class RtfSource
    {
        public readonly string Text;
        public RtfSource(string text) { Text = text; }
    }

    public class RtfParserListenerStructureBuilder : IRtfParserListener
    {
        private class Group : IRtfGroup { public string Rtf { get; set; } }
        public IRtfGroup StructureRoot { get; private set; }
        public void Parsed(string rtf) { StructureRoot = new Group { Rtf = rtf }; }
    }

    public class RtfParser
    {
        private readonly IEnumerable<IRtfParserListener> listeners;
        public bool IgnoreContentAfterRootGroup { get; set; }
        public RtfParser(IEnumerable<IRtfParserListener> listeners) { this.listeners = listeners; }

        /// <summary>Hands the root group (up to its closing brace) to every listener.</summary>
        public void Parse(RtfSource source)
        {
            string rtf = source.Text;
            if (IgnoreContentAfterRootGroup)
            {
                int depth = 0;
                for (int i = 0; i < rtf.Length; i++)
                {
                    if (rtf[i] == '\\') { i++; continue; }
                    if (rtf[i] == '{') depth++;
                    if (rtf[i] == '}' && --depth == 0) { rtf = rtf.Substring(0, i + 1); break; }
                }
            }
            foreach (IRtfParserListener l in listeners) l.Parsed(rtf);
        }
    }
}

namespace Itenso.Rtf.Interpreter
{
    internal class RtfDocument : IRtfDocument { public string Rtf { get; set; } }
}

namespace Itenso.Rtf.Support
{
    public static class RtfInterpreterTool
    {
        public static IRtfDocument BuildDoc(IRtfGroup root)
        {
            return new Itenso.Rtf.Interpreter.RtfDocument { Rtf = root.Rtf };
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    public class RtfHtmlConvertSettings { }

    public class RtfHtmlConverter
    {
        private readonly IRtfDocument doc;
        public RtfHtmlConverter(IRtfDocument doc, RtfHtmlConvertSettings settings) { this.doc = doc; }
        public string Convert() { return RtfPipe.Rtf.ToHtml(doc.Rtf); }
    }
}
