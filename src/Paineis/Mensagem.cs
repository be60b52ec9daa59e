/*
 * Holds one panel message: its RTF source with a plain-text copy, font, size, spacing, alignment,
 * scroll and blink flags, and three offsets that add up to its position. Assigning Text normalises
 * the RTF and rebuilds MsgObjects, one object per space-separated word or image with its character
 * range. When the message is RGB or has no Parent, those objects are merged into one, with one
 * colour per character. The try* methods change size or spacing on a clone with its offsets
 * cleared, render it with RGBbmp.Generate, and commit only if the result fits the width and height
 * limits. Changes raise Changed unless Updating is set, and the state round-trips through XML
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using SELTEZA.Events;
using SELTEZA.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using SELTEZA.Grupos;
using System.Windows.Forms.Design;
using SELTEZA.Controls;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Support;
using Itenso.Rtf.Parser;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using SELTEZA.Fontes;
using SELTEZA.Paineis.Properties;
using XDesigner.RTF;


namespace SELTEZA.Paineis
{
    /// <summary>
    /// The same fields serve change notification, XML save and load, cloning and undo/redo; Clone
    /// is what the sizing probes and the undo chain build on.
    /// </summary>
    public class Mensagem : IChangedNotification , ISerialization, ICloneable , SELTEZA.IUndoRedo
    {
        /// <summary>
        /// RTF source; the Text setter keeps it and _TextNoFormat in step, and ActualizaMsgObjects
        /// parses it.
        /// </summary>
        string _rtf = "";
        
        Font _fonte;

        int _espacamento;
        ContentAlignment? _align;
        bool _rodar = false;
        bool _canRotate = false;
        bool _pisca = false;
        TipoMsg _tipo;
        private static ExRichTextBox rtfHelper = new ExRichTextBox();
        /// <summary>
        /// Shared static fonts: the RTF one is given to the rich text box when plain text is
        /// assigned, the small one is the default for new messages and for XML without FontFamily.
        /// </summary>
        private static Font DefaultRTFFont = new Font(Settings.Default.DefaultFontName, 12, GraphicsUnit.Point);
        private static Font DefaultFont = new Font(Settings.Default.DefaultFontName, 6.75f, GraphicsUnit.Point);

        /// <summary>
        /// The rendered position is the sum of these three offsets, for example layer (2,0), align
        /// (-3,1) and custom (1,1) give totalOffsetX 0 and totalOffsetY 2.
        /// </summary>
        private Offset _layerOffset = new Offset();
        private Offset _alignOffset = new Offset();
        private Offset _customOffset = new Offset();

        public int totalOffsetX
        {
            get { return _layerOffset.X + _alignOffset.X + _customOffset.X; }
        }

        public int totalOffsetY
        {
            get { return _layerOffset.Y + _alignOffset.Y + _customOffset.Y; }
        }

        public Offset LayerOffset
        {
            get { return _layerOffset; }
            set { _layerOffset = value; }
        }

        public Offset AlignOffset
        {
            get { return _alignOffset; }
            set { _alignOffset = value; }
        }

        public Offset CustomOffset
        {
            get { return _customOffset; }
            set { _customOffset = value; }
        }

        /// <summary>
        /// Replaces the three offsets with new instances instead of zeroing them, so Offset objects
        /// handed in earlier are left untouched; the probes call this on clones before rendering.
        /// </summary>
        public void ClearOffsets()
        {
            LayerOffset = new Offset ();
            AlignOffset = new Offset ();
            CustomOffset = new Offset ();
        }

        /// <summary>
        /// Creates an empty Text message with default font, size 0, spacing 0 and centred
        /// alignment; no Pagina is set, and the object list is built from the empty RTF.
        /// </summary>
        public Mensagem() : this(TipoMsg.Text , "","" , DefaultFont , 0 , 0 , ContentAlignment.MiddleCenter, false,false, false ,null, new Offset(),new Offset(),new Offset() , null , null) { }
        private List<MsgObject> _MsgObjects = new List<MsgObject>();
        /// <summary>
        /// One colour per character of the merged text; it is filled only by the merge step in
        /// ActualizaMsgObjects.
        /// </summary>
        private List<System.Drawing.Color> _msgObjectColors = new List<System.Drawing.Color>();


        public List<System.Drawing.Color> MsgObjectColors
        {
            set { _msgObjectColors = value; }
            get { return _msgObjectColors; }
        }
        public List<MsgObject> MsgObjects
        {
            set { _MsgObjects = value; }
            get { return _MsgObjects; }
        }

        /// <summary>
        /// Builds a new list on every read, holding the objects whose IsSelected flag was set by
        /// SelectionChanged.
        /// </summary>
        public List<MsgObject> SelectedObjects
        {
            get
            {
                List<MsgObject> ret = new List<MsgObject> ();
                foreach (MsgObject obj in MsgObjects)
                {
                    if (obj.IsSelected) ret.Add(obj);
                }
                return ret;
            }
        }
        private string _TextNoFormat = "";

        private static Dictionary<string, Font> fontCache = new Dictionary<string, Font>();
        /// <summary>
        /// Selection start and length recorded by SelectionChanged; -1 until the first call.
        /// </summary>
        int lastSelStart = -1;
        int lastSelLen = -1;
        /// <summary>
        /// Assigns the fields directly, so no Changed event is raised during construction. Latin
        /// detection runs on the plain text. When no object list is given the list is rebuilt from
        /// the RTF; at that moment Parent and Pagina are still unset, so the merge into a single
        /// object takes place.
        /// </summary>
        public Mensagem(TipoMsg tipo,string rtf, string textNoFormat, Font fonte, int tamanho, int espacamento, ContentAlignment? align, 
            bool rodar,  bool canRotate, bool pisca , int? selectedWord , Offset layerOffset , Offset alignOffset , Offset customOffset , List<MsgObject> msgObjects,
            Pagina pagina)
        {
            _tipo = tipo;

            _rtf = rtf;
            _TextNoFormat = textNoFormat;
            _fonte = fonte;
            _tamanho = tamanho;
            _align = align;
            _rodar = rodar;  //Se tem que rodar
            _canRotate = canRotate;
            _pisca = pisca; // Se pisca no windowling. Normalmente false
            _espacamento = espacamento;
            _isSimpleText = SELTEZA.TextHelpers.isLatin(_TextNoFormat);
            _SelectedWord = selectedWord;
            _layerOffset = layerOffset;
            _alignOffset = alignOffset;
            _customOffset = customOffset;
            if (msgObjects == null)
            {

                ActualizaMsgObjects();

            }
            else
            {
                // The list is new, but the MsgObject instances are the same ones passed in, so a
                // clone and its source share per-object offsets and selection flags.
                MsgObjects.AddRange(msgObjects.ToArray()) ;
            }
            Pagina = pagina;
        }

        private bool _isSimpleText = true;
        public bool isSimpleText { get { return _isSimpleText; } }
        /// <summary>
        /// Empty means no objects at all; an object list holding only an empty word still counts as
        /// not empty.
        /// </summary>
        public bool isEmpty { get { return MsgObjects == null || MsgObjects.Count == 0; } }

        /// <summary>
        /// True when every object is an image or has empty text, and therefore also true for an
        /// empty list.
        /// </summary>
        public bool isImageOnly
        {
            get
            {
                foreach (MsgObject m in MsgObjects)
                {
                    if (!m.isImage && m.Text != "") return false;
                }
                return true;

            }
        }

        /// <summary>
        /// Width and height limits the try* probes compare rendered bitmaps against.
        /// </summary>
        int _MaxWidth;
        int _MaxHeight;


        public int MaxWidth
        {
            get { return _MaxWidth; }
            set
            {
                _MaxWidth = value;
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));

            }
        }
        public int MaxHeight
        {
            // A height of 0 means no limit was set, and the settings' maximum bitmap height is
            // used instead.
            get { return (_MaxHeight == 0) ? Settings.Default.maxBitmapHeight : _MaxHeight; }
            set
            {
                _MaxHeight = value;
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
            }
        }

        /// <summary>
        /// Reversing the direction rebuilds the objects in the new order only when the value
        /// actually changes; no Changed event is raised.
        /// </summary>
        public bool RTL { 
            get {return _RTL;}
            set {
                if (_RTL != value) {
                _RTL = value;
                ActualizaMsgObjects();
                }
            }
        }

        bool _RTL = false;
        
        /// <summary>
        /// Scrolling messages need no minimum width; otherwise a clone at minimum size and spacing
        /// is rendered and its width returned, leaving this message unchanged.
        /// </summary>
        public int LarguraMinima
        {
            get
            {
                if (Scroll) return 0;
                Mensagem m = (Mensagem)this.Clone();
                m.PoeTamanhoMinimo();
                return SELTEZA.Paineis.RGBbmp.Generate(m).Width;
            }
        }

        public void PoeTamanhoMinimo()
        {
            Tamanho = TamanhoMinimo;
            Spacing = minSpacing;

        }
       
        /// <summary>
        /// Bitmap fonts are indexed by half the size, so Tamanho 7 selects index 3 and needs at
        /// least four fonts loaded; non-Latin text never gets one.
        /// </summary>
        public SELTEZA.Fontes.bmpFont BmpFont
        {
            get
            {
                if (isSimpleText && Program.PROJECTO != null && Program.PROJECTO.fontesBmp != null &&
                    Program.PROJECTO.fontesBmp.Count > Tamanho / 2)
                {
                    return Program.PROJECTO.fontesBmp[Tamanho / 2];
                }
                return null;
            }
        }

        public int TamanhoMinimo
        {
            get
            {
                // Latin text can go down to size 0, other text stops at the configured minimum
                // message font size.
                return (isSimpleText) ? 0 : SELTEZA.Paineis.Properties.Settings.Default.minMsgFontSize;
            }
        }
        public int TamanhoMaximo
        {
            get
            {
                // For Latin text this is the largest even size whose half still indexes the bitmap
                // font list, for example 10 fonts give 18; it reads Program.PROJECTO.fontesBmp
                // directly, so a project must be loaded.
                return (isSimpleText) ? (Program.PROJECTO.fontesBmp.Count - 1) * 2 : 1000;
            }
        }

        /// <summary>
        /// Renders a new bitmap on every read.
        /// </summary>
        public RGBbmp bmp
        {
            get
            {
                return RGBbmp.Generate(this);
            }
        }
        /// <summary>
        /// Unlike TamanhoMinimo, this always renders a clone at the configured minimum message font
        /// size, whether or not the text is Latin.
        /// </summary>
        public int AlturaMinima
        {
            get
            {
                
                Mensagem m = (Mensagem)this.Clone();
                m.Tamanho = SELTEZA.Paineis.Properties.Settings.Default.minMsgFontSize;
                return SELTEZA.Paineis.RGBbmp.Generate(m).Height;
            }
        }
        public string RTF
        {
            get { return _rtf; }
        }
        /// <summary>
        /// RTF input identical to the stored RTF returns at once, with no rebuild and no event.
        /// Other RTF is round-tripped through a rich text box, so _rtf keeps the box's form and the
        /// plain copy is trimmed. Plain input gets the default RTF font, is kept untrimmed, and has
        /// RTF generated from it. Afterwards Latin detection, size clamping, the object rebuild and
        /// Changed follow in that order.
        /// </summary>
        public string Text
        {
            get { return _TextNoFormat; }
            set {
                using (ExRichTextBox rtb = new ExRichTextBox())
                {
                    if (value.StartsWith(@"{\rtf"))
                    {
                        if (_rtf == value) return; // no change
                        rtb.Rtf = value;
                        _rtf = rtb.Rtf;
                        _TextNoFormat = rtb.Text.Trim();
                    }
                    else
                    {
                        rtb.Font = DefaultRTFFont;
                        _TextNoFormat = rtb.Text = value;
                        _rtf = rtb.Rtf;
                    }
                }
                _isSimpleText = SELTEZA.TextHelpers.isLatin(this._TextNoFormat);
                // The clamps go through the Tamanho setter, which ignores negative values and
                // empty plain text, so in those cases the stored size stays as it was.
                if (Tamanho > TamanhoMaximo) Tamanho = TamanhoMaximo;
                if (Tamanho < TamanhoMinimo) Tamanho = TamanhoMinimo;
                ActualizaMsgObjects();
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update,0,this));

            }
        }

        /// <summary>
        /// Turns the RTF into MsgObjects. Images become one zero-length object each, and text runs
        /// are split on spaces into words carrying the run's colour and font. Each element's start
        /// is counted from all earlier elements in document order: text adds its length and an
        /// image adds 1. Word positions skip one character per split space, so the run "ab cd"
        /// starting at 4 gives "ab" 4..6 and "cd" 7..9. Offsets of the old objects are then carried
        /// over where the texts match.
        /// </summary>
        private void ActualizaMsgObjects()
        {
            int i = 0;
            List<MsgObject> omsg = new List<MsgObject>();

 
            RTFDomDocument dom = new RTFDomDocument();
            Regex reg = new Regex(@"(\\u[\d]+\?)");			// convert \uXXXX escapes to characters
            var replaced = reg.Replace(_rtf, delegate (Match match)
            {
                string v = match.ToString();
                v = v.Substring(2, v.Length - 3);
                return ((char)int.Parse(v)).ToString();

            });
            
            dom.LoadRTFText(replaced);

            int startpos = 0;
            for (i = 0; i < dom.Elements.Count; i++)
            {
                // Under RTL the elements are visited from last to first, while startpos below
                // still counts in document order.
                int domIndex = RTL ? dom.Elements.Count - i - 1 : i;
                RTFDomElement elem = dom.Elements[domIndex];
                startpos = 0;
                
                // Rescans every earlier element for each element, so the work grows with the
                // square of the element count.
                for (int j = 0; j < domIndex; j++)
                {
                    RTFDomElement elem2 = dom.Elements[j];
                    if (elem2.GetType() == typeof(RTFDomText))
                    {
                        RTFDomText txt = (RTFDomText)elem2;
                        startpos += txt.Text.Length;
                    }
                    if (elem2.GetType() == typeof(RTFDomImage))
                    {
                        startpos += 1;
                    }
                }
                // Inserting at the current count appends, so images keep their place among the
                // words.
                int insertPoint = omsg.Count;
                if (elem.GetType() == typeof (RTFDomImage)) {
                    RTFDomImage img = (RTFDomImage)elem;
                    // The image key is the image width as a string, and Start equals End because
                    // an image covers no text characters.
                    omsg.Insert(insertPoint, new MsgObject() { ImageKey = "" + img.Width, Start = startpos, End = startpos });
                }
                if (elem.GetType() == typeof(RTFDomText))
                {
                    RTFDomText rt = (RTFDomText)elem;
                    // Consecutive spaces give empty words, and each of them still becomes an
                    // object with its own one-character step in the positions.
                    string[] txt = rt.Text.Split(' ');
                    for (int h = 0; h < txt.Length; h++)
                    {
                        MsgObject m = new MsgObject();
                        m.corT = rt.Format.TextColor;
                        // RTL reverses word order inside a run, but each word's Start is still
                        // computed from its original index.
                        int index = RTL ? txt.Length - h - 1 : h;
                        m.Text = txt[index];

                        m.Start = startpos;
                        for (int k = 0; k < index; k++) m.Start += txt[k].Length + 1;

                        m.End = m.Start + m.Text.Length ;
                        m.font = new System.Drawing.Font(rt.Format.FontName, rt.Format.FontSize);
                        omsg.Add(m);
                    }
                }
            }
            // In RGB mode, or for a message without a parent group, all objects collapse into the
            // first one. Its text is rebuilt with a space for each gap between consecutive ranges,
            // and MsgObjectColors gets one colour per character. Tracing "ab"(0..2) and
            // "cd"(3..5): "ab" adds 2 colours and fim becomes 2; "cd" adds one space for 2..3 and
            // then 2 colours, giving "ab cd" with 5 colours. A single object is left as it is with
            // an empty colour list.
            if (isRGB || Parent == null)
            {
                MsgObjectColors.Clear();
                if (omsg.Count > 1)
                {
                    // se isRGB não importam cores, apenas texto. 
                    string first = omsg[0].Text; omsg[0].Text = "";
                    bool bfirst = true;
                    // Starting at the first object's own edge means no spaces are inserted before
                    // the first word.
                    int fim = RTL ? omsg[0].End : omsg[0].Start;
                    foreach (MsgObject m in omsg)
                    {
                        // The spaces removed by the split go back from the gap between this
                        // object's place and the last one's, each with a colour.
                        for (int s = RTL ? m.End : fim; s < (RTL ? fim : m.Start); s++) { omsg[0].Text += " "; MsgObjectColors.Add(m.corT); }
                        fim = RTL ? m.Start : m.End;
                        if (bfirst )
                        {
                            omsg[0].Text += first;
                            bfirst = false;
                        }
                        else omsg[0].Text += m.Text;
                        // One colour is added for every character.
                        if (m.Text != null) for (int i2 = 0; i2 < m.Text.Length; i2++) MsgObjectColors.Add(m.corT);

                    }

                    // Rebuild the array with only the first member 
                    omsg.RemoveRange(1, omsg.Count - 1);
                }
            }
            // Offsets survive only where the object at the same index has the same text; inserting
            // a word earlier in the message shifts indices, so later offsets are dropped unless
            // the texts happen to coincide.
            i = 0;
            foreach (MsgObject m in omsg)
            {
                if (i < MsgObjects.Count && m.Text == MsgObjects[i].Text)
                {
                    omsg[i].Offset.X = MsgObjects[i].Offset.X;
                    omsg[i].Offset.Y = MsgObjects[i].Offset.Y;
                }
                i++;
            }
            MsgObjects = omsg;
        }
        /// <summary>
        /// Replaces the font and raises Changed without touching the stored size, which for
        /// non-Latin text is read back from this font.
        /// </summary>
        public Font Fonte
        {
            get { return _fonte; }
            set {
                _fonte = value;
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update,0,this));
            }
        }

        /// <summary>
        /// Clamps into [minSpacing, EspacamentoMaximo]; when both bounds are 0 (non-Latin text or
        /// no bitmap font) every value becomes 0. Changed is raised even when the value does not
        /// change.
        /// </summary>
        public int Spacing
        {
            get { 
                return _espacamento; }

            set
            {
                if (value >= minSpacing && value <= EspacamentoMaximo)
                {
                    _espacamento = value;
                }
                else if( value < minSpacing) {
                    _espacamento = minSpacing;
                }
                else if( value > EspacamentoMaximo) {
                    _espacamento = EspacamentoMaximo;
                }
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update,0,this));
            }
        }


        public FontFamily FontFamily
        {
            get
            {
                return _fonte.FontFamily;
            }
        }


        int _tamanho;

        /// <summary>
        /// Latin text returns the stored size. Other text derives it from the font: sizes below
        /// minFontBoldSize map to size + minFontBoldSize, larger ones to size*2 plus 1 when bold.
        /// If minFontBoldSize were 8, a 6 px font reads as 14 and a bold 10 px font as 21, and
        /// getFont turns both back into the same fonts.
        /// </summary>
        public int Tamanho
        {
            get
            {

                if (isSimpleText)
                    return _tamanho;
                else
                {
                    if (_fonte.Size < Settings.Default.minFontBoldSize)
                        return ((Int32)_fonte.Size ) + Settings.Default.minFontBoldSize;
                    else
                        return ((Int32)_fonte.Size << 1) + (_fonte.Bold ? 1 : 0);
                }
            }

            set
            {
                // Negative sizes and messages with empty plain text are ignored, so callers that
                // step the size can see it stay put.
                if (value >= 0 && _TextNoFormat != "")
                {
                        _fonte = getFont(value);
                        _tamanho = value;


                        // Reassigning Spacing clamps it against the bitmap font for the new size
                        // and raises the only Changed event of this setter.
                        Spacing = Spacing;
                    
                }
            }
        }

        // this is for higher letters font size that 0
        private Font getFont(int size)
        {
            // The cache is static and shared by every message, hence the lock; callers receive the
            // same Font instance for the same family and size.
            lock (fontCache)
            {
                // The cache is keyed by family and size.
                string key = _fonte.FontFamily.Name + "|" + size;
                if (fontCache.ContainsKey(key)) return fontCache[key];
                int actSize;

                FontStyle style;
                // Halving the size gives the pixel size and the low bit chooses bold, for example
                // 21 gives bold 10 when 10 reaches minFontBoldSize; below that threshold the
                // encoded value minus the threshold is the pixel size.
                actSize = size >> 1;
                if (actSize >= Settings.Default.minFontBoldSize)
                {
                    style = ((size % 2 == 0) ? FontStyle.Regular : FontStyle.Bold);
                }
                else
                {
                    style = FontStyle.Regular;
                    actSize = size - Settings.Default.minFontBoldSize;
                }
                
                // Every result is raised to the configured minimum font size and measured in
                // pixels.
                actSize = (actSize < Settings.Default.minFontSize) ? Settings.Default.minFontSize : actSize;
                Font f = new Font(_fonte.FontFamily, actSize, style, GraphicsUnit.Pixel);

                fontCache.Add(key, f);
                return f;
            }
        }
        /// <summary>
        /// Spacing bounds come from the bitmap font for the current size, so changing Tamanho can
        /// move them.
        /// </summary>
        public int minSpacing
        {
            get { return (isSimpleText && BmpFont != null) ? BmpFont.EspacamentoMin : 0; }
        }

        public int EspacamentoMaximo
        {
            get{
                return (isSimpleText && BmpFont != null) ? BmpFont.EspacamentoMax : 0; }
        }

        /// <summary>
        /// This removes the last character and raises CortouTexto. It returns true only when a
        /// character was removed and the event handler, if any, runs without throwing.
        /// </summary>
        public bool EncolheCortandoTexto()
        {
            // Deleting through a selection in a temporary rich text box removes the last character
            // while keeping the formatting of the rest.
            using (ExRichTextBox rtb = new ExRichTextBox())
            {
                rtb.Rtf = this.RTF;
                if (rtb.Text.Length > 0)
                {
                    rtb.Select(rtb.Text.Length - 1, 1);
                    rtb.SelectedRtf = "";
                }
                if (rtb.Text != this.Text)
                {
                    // Assigning the RTF goes through the Text setter, so the objects are rebuilt
                    // and Changed is raised before CortouTexto.
                    this.Text = rtb.Rtf;
                    try
                    {
                        OnCortouTexto(this,new UpdateEventArgs( UpdateActions.Update,0, null)); return true;
                    }
                    catch { }
                }
            }
            return false;
        }

        /// <summary>
        /// Probes one step less spacing on a clone without offsets. It rejects non-Latin text and
        /// messages already at the settings minimum. The setter's clamp can leave the clone
        /// unchanged, which also fails. The rendered width must fit MaxWidth, or the page must be
        /// in manual mode, or the message must scroll within the maximum bitmap width. With apply
        /// false it only reports.
        /// </summary>
        public bool tryLessSpacing(bool apply)
        {
            if (!isSimpleText || Spacing == Settings.Default.minSpacing) return false;    // only affects messages type 0

            //Clona mensagem e aplica alterações na cópia
            Mensagem cpyM = (Mensagem)this.Clone();
            cpyM.ClearOffsets();
            cpyM.Spacing--;
            RGBbmp bm = RGBbmp.Generate(cpyM);
            if (this.Spacing != cpyM.Spacing && cpyM.Spacing >= Settings.Default.minSpacing)
            {
                if (bm.Width <= this.MaxWidth || (!Pagina.ModoAuto) ||
                    (Scroll && bm.Width <= SELTEZA.Paineis.Properties.Settings.Default.maxBitmapWidth))
                {

                    // The return is not part of the if, so success is reported whether or not the
                    // change was applied.
                    if (apply) this.Spacing = cpyM.Spacing; return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as tryLessSpacing, one step up; once the setter clamps at EspacamentoMaximo
        /// the spacing cannot change and false is returned.
        /// </summary>
        public bool tryMoreSpacing(bool apply)
        {
            if (!isSimpleText) return false;    // only affects messages type 0

            //Clona mensagem e aplica alterações na cópia
            Mensagem cpyM = (Mensagem)this.Clone();
            cpyM.ClearOffsets();
            cpyM.Spacing++;
            RGBbmp bm = RGBbmp.Generate(cpyM);
            if (this.Spacing != cpyM.Spacing)
            {
                if (bm.Width <= this.MaxWidth || (!Pagina.ModoAuto) ||
                    (Scroll && bm.Width <= SELTEZA.Paineis.Properties.Settings.Default.maxBitmapWidth))
                {
                    if (apply) this.Spacing = cpyM.Spacing; return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Steps a clone down until a size fits: Latin text moves 2 at a time (7 goes to 5), other
        /// text 1. If the setter refuses the change, false comes back at once. A fit needs the
        /// width within MaxWidth (or within the maximum bitmap width when scrolling or in manual
        /// mode) and the height within the bitmap maximum and MaxHeight, the latter waived in
        /// manual mode. When nothing fits down to the minimum, the result says whether the clone
        /// got smaller and apply sets the minimum anyway.
        /// </summary>
        public bool trySmallerSize(bool apply)
        {

            //Clona mensagem e aplica alterações na cópia
            Mensagem cpyM = (Mensagem)this.Clone();
            cpyM.ClearOffsets();
            int minim = isSimpleText ? 0 : Settings.Default.minMsgFontSize;

            do
            {
                cpyM.Tamanho--;
                if (isSimpleText && cpyM.Tamanho > 0) cpyM.Tamanho--;
                if (cpyM.Tamanho == this.Tamanho) return false;
                RGBbmp bm = RGBbmp.Generate(cpyM);
                if (cpyM.Tamanho != this.Tamanho)
                {
                    if (bm.Width <= this.MaxWidth ||
                        ((Scroll || (!Pagina.ModoAuto)) && bm.Width <= SELTEZA.Paineis.Properties.Settings.Default.maxBitmapWidth))
                    {
                        if (bm.Height <= Settings.Default.maxBitmapHeight)
                        {
                            if (bm.Height <= this.MaxHeight || (!Pagina.ModoAuto))
                            {
                                if (apply) this.Tamanho = cpyM.Tamanho; return true;
                            }
                        }
                    }
                }
                
            } while (cpyM.Tamanho > minim);
            bool menor = (cpyM.Tamanho < this.Tamanho);
            if (apply) this.Tamanho = minim;
          
            return menor;
        }
        /// <summary>
        /// Same probe with scrolling not allowed.
        /// </summary>
        public bool trySize(int size)
        {
            bool aRodar = false;
            return trySize(size, false, out aRodar);
         }
        /// <summary>
        /// Probes one size at minimum spacing on a clone and never changes this message. A
        /// zero-width render fails. If scrolling is allowed and the text is too wide, the clone is
        /// set to scroll and aRodar reports it; then the width may go up to the maximum bitmap
        /// width, and the height must respect both MaxHeight and the bitmap maximum.
        /// </summary>
        public bool trySize(int size , bool podeRodar , out bool aRodar)
        {
            aRodar = false;
            //Clona mensagem e aplica alterações na cópia
            Mensagem cpyM = (Mensagem)this.Clone();
            cpyM.ClearOffsets();
            cpyM.Spacing = cpyM.minSpacing;
            cpyM.Tamanho = size;
            RGBbmp bm = RGBbmp.Generate(cpyM);
            if (bm.Width == 0) return false;
            cpyM.Scroll = podeRodar && bm.Width > this.MaxWidth;
            aRodar = cpyM.Scroll;
            if (bm.Width <= this.MaxWidth || (cpyM.Scroll && bm.Width <= SELTEZA.Paineis.Properties.Settings.Default.maxBitmapWidth))
            {
                if (bm.Height <= this.MaxHeight && bm.Height <= Settings.Default.maxBitmapHeight)
                {
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// In manual page mode one step up (2 for Latin, 1 otherwise) is accepted whenever
        /// something still renders. In automatic mode sizes one and two steps up are tried in turn,
        /// for example 12 and then 14 from a Latin size of 10. The first size whose width and
        /// height fit is taken.
        /// </summary>
        public bool tryBiggerSize(bool apply)
        {

            //Clona mensagem e aplica alterações na cópia
            Mensagem cpyM = (Mensagem)this.Clone();
            cpyM.ClearOffsets();
            
            int step = cpyM.isSimpleText ? 2 : 1;

            if (!cpyM.Pagina.ModoAuto)
            {
                cpyM.Tamanho += step ;

                if (SELTEZA.Paineis.RGBbmp.Generate(cpyM).Width == 0) return false;
                if (apply) this.Tamanho += step; 
                return true;
            }
            // Force "Mudar de fonte apenas quando o aumento é maior que 2px "
            for (int i = Tamanho + step; i <= Tamanho + 2*step ; i+=step) //Usado para evitar loops muito grandes...
            {
                cpyM.Tamanho = i;
                RGBbmp bm = RGBbmp.Generate(cpyM);
                if (bm.Width == 0) return false;
                if (cpyM.Tamanho != this.Tamanho)
                {
                    if (bm.Width <= this.MaxWidth || (Scroll && bm.Width <= SELTEZA.Paineis.Properties.Settings.Default.maxBitmapWidth))
                    {
                        if (bm.Height <= this.MaxHeight && bm.Height <= Settings.Default.maxBitmapHeight)
                        {
                            if (apply) this.Tamanho = cpyM.Tamanho; return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Changed is raised only on a real change; null means no alignment, which the manual
        /// offset moves set.
        /// </summary>
        public ContentAlignment? Align
        {
            get
            {
                return _align;
            }
            set
            {
                if (_align != value)
                {
                    _align = value;
                    OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
                }
            }
        }
        public bool Bold
        {
            get { return _fonte.Bold; }
            // A font built from a prototype and a style takes only the given style, so italic or
            // underline are dropped; for non-Latin text this also flips the low bit of Tamanho.
            set { _fonte = new Font(_fonte, value ? FontStyle.Bold : FontStyle.Regular);
            OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
            }
        }
        /// <summary>
        /// Changed is raised only when the flag really changes.
        /// </summary>
        public bool Scroll
        {
            get { return _rodar; }
            set
            {
                if (_rodar != value) { _rodar = value;
                OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
                }
            }
        }
        public bool allowScroll
        {
            get { return _canRotate; }
            // Disallowing scroll also clears the scroll flag, without raising Changed.
            set { _canRotate = value; if (!_canRotate) _rodar = false; }
        }
        /// <summary>
        /// Pisca and Tipo raise Changed on every assignment, even an unchanged one.
        /// </summary>
        public bool Pisca
        {
            get { return _pisca; }
            set { _pisca = value;
            OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));

            }
        }
        public TipoMsg Tipo
        {
            get { return _tipo; }
            set { _tipo = value;
            OnChanged(this, new UpdateEventArgs(UpdateActions.Update, 0, this));
            }
        }

        public bool SelectionChanged(int selstart, int sellen, string selectedRtf)
        {
            return SelectionChanged(selstart, sellen, selectedRtf, false);
        }

        /// <summary>
        /// Counts the picture groups in the selected RTF, then marks an object as selected only
        /// when its whole range lies inside the selection. Image objects are marked only while
        /// picture count remains, so images beyond the number of pictures in the selection stay
        /// unselected. A zero-length selection clears every object, and the result is always true.
        /// </summary>
        public bool SelectionChanged(int selstart, int sellen , string selectedRtf , bool forceupdate)
        {
            lastSelStart = selstart;
            lastSelLen = sellen;
            int selend = selstart + sellen;
            Regex regex = new Regex(@"{\\pict[^}]*}", RegexOptions.Multiline);

            int imgCount = regex.Matches(selectedRtf).Count;

            foreach (MsgObject mo in MsgObjects)
            {

                mo.IsSelected = false;

                if (sellen > 0 && mo.Start >= selstart && mo.End <= selend)
                {
                    if (mo.isImage && imgCount <= 0) continue;
                    mo.IsSelected = true;
                    if (mo.isImage) imgCount--;
                }
            }
            return true;

        }

        public event ChangedEventHandler Changed;
        /// <summary>
        /// While Updating is true notifications are suppressed, which lets batches of changes raise
        /// nothing.
        /// </summary>
        public void OnChanged(object sender,UpdateEventArgs e)
        {
            if (Changed != null && !Updating)
            {
                Changed(sender, e);
            }
        }

        public event ChangedEventHandler CortouTexto;
        public void OnCortouTexto(object sender, UpdateEventArgs e)
        {
            if (CortouTexto != null)
            {
                CortouTexto(sender, e);
            }
        }

        public List<byte> Serialize()
        {
            return null;
        }

        public XmlElement SerializeXML(XmlDocument xmldoc)
        {

            return SerializeXML(xmldoc, false); 
        }

        /// <summary>
        /// Attributes equal to their defaults are left out, so LoadFromXML's defaults restore them.
        /// Everything tied to the text is written only when there are objects. The HTML copy comes
        /// from parsing the RTF with the Itenso parser, building the document and converting it,
        /// and the parser ignores anything after the root group.
        /// </summary>
        public XmlElement SerializeXML(XmlDocument xmldoc, bool Auto)
        {
            //mensagens
            XmlElement XMLmsg = xmldoc.CreateElement("Msg");
            

            if (_tipo != TipoMsg.Text) XMLmsg.SetAttribute("Type", _tipo.ToString());
            // A null alignment turns into an empty string here, and LoadFromXML reads an empty but
            // present Align back as null.
            if (_align != ContentAlignment.MiddleCenter) XMLmsg.SetAttribute("Align", _align.ToString());
            // For a message without a parent group the page background colour is saved, so Pagina
            // must be set.
            if (Parent == null) XMLmsg.SetAttribute("BackgroundColor", Pagina.corF.Name); // only for mlimg...

            if (MsgObjects.Count > 0)
            {

                if (FontFamily.Name != Settings.Default.DefaultFontName) XMLmsg.SetAttribute("FontFamily", FontFamily.Name);

                // Size is always written, because LoadFromXML reports an error when it is missing.
                XMLmsg.SetAttribute("Size", Tamanho.ToString());
                if (_espacamento != 0) XMLmsg.SetAttribute("Spacing", _espacamento.ToString());
                if (_RTL) XMLmsg.SetAttribute("RTL", _RTL.ToString());
                if (_rodar) XMLmsg.SetAttribute("Rotate", _rodar.ToString());
                XMLmsg.SetAttribute("Text", _rtf);
                RtfParserListenerStructureBuilder builder = new RtfParserListenerStructureBuilder();
                RtfParser parser = new RtfParser(new IRtfParserListener[] { builder });
                parser.IgnoreContentAfterRootGroup = true;
                parser.Parse(new RtfSource(_rtf));
                IRtfGroup structureRoot = builder.StructureRoot;

                IRtfDocument doc = RtfInterpreterTool.BuildDoc(structureRoot);
                
                string html;
                var settings = new RtfHtmlConvertSettings();
                var converter = new RtfHtmlConverter(doc, settings);
                html = converter.Convert();
                    

                XMLmsg.SetAttribute("HTML", html);

                XMLmsg.SetAttribute("TextNoFormat", this._TextNoFormat);
                if (_layerOffset.X != 0) XMLmsg.SetAttribute("LayerOffsetX",_layerOffset.X.ToString());
                if (_layerOffset.Y != 0) XMLmsg.SetAttribute("LayerOffsetY",_layerOffset.Y.ToString());
                if (_alignOffset.X != 0) XMLmsg.SetAttribute("AlignOffsetX",_alignOffset.X.ToString());
                if (_alignOffset.Y != 0) XMLmsg.SetAttribute("AlignOffsetY",_alignOffset.Y.ToString());
                if (_customOffset.X != 0) XMLmsg.SetAttribute("CustomOffsetX",_customOffset.X.ToString());
                if (_customOffset.Y != 0) XMLmsg.SetAttribute("CustomOffsetY",_customOffset.Y.ToString());

                XmlElement objects = xmldoc.CreateElement("Objects");
                int i = 0;
                foreach (MsgObject obj in MsgObjects)
                {
                    if (obj.Offset.X != 0 || obj.Offset.Y !=0 )
                    {
                    XmlElement xObj = xmldoc.CreateElement("Object");
                    // Idx is the position in MsgObjects, counting objects without offsets too, so
                    // loading can map it back after the list is rebuilt from the same RTF.
                    xObj.SetAttribute("Idx", i.ToString());

                    if (obj.Offset.X != 0) xObj.SetAttribute("X", obj.Offset.X.ToString());
                    if (obj.Offset.Y != 0) xObj.SetAttribute("Y", obj.Offset.Y.ToString());

                    objects.AppendChild(xObj);
                    }
                    i++;
                }
                if (objects.ChildNodes.Count > 0) XMLmsg.AppendChild(objects);

            }
            return XMLmsg;
        }
        /// <summary>
        /// Errors are returned rather than thrown: null on success, the caught exception, or a
        /// blank Exception when Size is missing or not an integer, in which case the other fields
        /// are still loaded. A background value that parses as hex, such as FF0000, is read as an
        /// HTML colour; anything else, such as Red, as a colour name.
        /// </summary>
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            bool retok = true;
            try
            {
                string tmp = null;
                int i = 0;
                bool b = false;
                if (XMLdata != null && !string.IsNullOrEmpty(XMLdata.GetAttribute("BackgroundColor"))) 
                {
                    int j = 0; 
                    if (Int32.TryParse(XMLdata.GetAttribute("BackgroundColor"),
                        System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out j))
                    Pagina.corF = System.Drawing.ColorTranslator.FromHtml(
                        "#" + XMLdata.GetAttribute("BackgroundColor"));
                    else Pagina.corF = System.Drawing.Color.FromName(XMLdata.GetAttribute("BackgroundColor"));
                }
                // alinhamento
                tmp = XMLdata.GetAttribute("Align");
                // A missing Align attribute means centred, an empty one means no alignment, and
                // any other value must be a ContentAlignment name.
                if (XMLdata == null) _align = ContentAlignment.MiddleCenter;
                else if(tmp == "") _align = XMLdata.HasAttribute("Align") ? null : (ContentAlignment?)ContentAlignment.MiddleCenter;
                else _align = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), tmp);

                //font
                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("FontFamily");

                // The family is loaded at a placeholder size; getFont below uses only its family
                // to build the real font.
                if(tmp != "") _fonte = new Font(tmp, 6.75f);
                else _fonte = DefaultFont;

                //obter tamanho
                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("Size");

                if (tmp != "" && int.TryParse(tmp, out i))
                {
                    _fonte = getFont(i);
                    _tamanho = i;
                }
                else retok = false;

                // Spacing


                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("Spacing");

                if (tmp != "" && int.TryParse(tmp, out i))
                {
                    // Spacing is clamped here with isSimpleText and the bitmap font as they stand
                    // before Text is assigned below.
                    Spacing = i;
                }

                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("RTL");

                if (tmp != "" && bool.TryParse(tmp, out b))
                {
                    _RTL = b;
                }
                else _RTL = false;

                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("Rotate");

                if (tmp != "" && bool.TryParse(tmp, out b))
                {
                    _rodar = b;
                }
                else _rodar = false;

                tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute("Type");
                if (tmp != "")
                {
                    try { _tipo = (TipoMsg)Enum.Parse(typeof(TipoMsg), tmp); }
                    catch { _tipo = TipoMsg.Text; }
                }
                else _tipo = TipoMsg.Text;

                // The Text setter rebuilds the objects, clamps the size and may raise Changed; RTF
                // identical to the current RTF skips all of that.
                Text = (XMLdata == null) ? "" : XMLdata.GetAttribute("Text");

                _layerOffset = GetOffset(XMLdata, "LayerOffsetX", "LayerOffsetY");

                _alignOffset = GetOffset(XMLdata, "AlignOffsetX", "AlignOffsetY");

                _customOffset = GetOffset(XMLdata, "CustomOffsetX", "CustomOffsetY");

                // Rebuilt again so the saved object offsets, matched by Idx and bounds-checked,
                // land on the list built from the loaded text.
                ActualizaMsgObjects();

                XmlNodeList lst = XMLdata.GetElementsByTagName("Objects");
                if (lst.Count == 1)
                {
                    foreach (XmlElement msgObj in lst.Item(0))
                    {
                        if (msgObj.HasAttribute("Idx") && int.TryParse(msgObj.GetAttribute("Idx"), out i) && i >= 0 && i < MsgObjects.Count)
                        {
                            MsgObjects[i].Offset = GetOffset(msgObj, "X", "Y");
                        }
                    }
                }


                _isSimpleText = SELTEZA.TextHelpers.isLatin(_TextNoFormat);
            }
            catch (Exception e) { return e; }

     
            if (!retok) return new Exception();
            return null;
        }

        /// <summary>
        /// A missing or non-integer attribute leaves that coordinate at 0.
        /// </summary>
        private Offset GetOffset(XmlElement XMLdata, string offx, string offy)
        {
            Offset retOffset = new Offset();
            int resx = 0;
            int resy = 0;

            string tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute(offx);
            if (tmp != "" && int.TryParse(tmp, out resx))
            {
               retOffset.X = resx;
            }
            tmp = (XMLdata == null) ? "" : XMLdata.GetAttribute(offy);

            if (tmp != "" && int.TryParse(tmp, out resy))
            {
                retOffset.Y = resy;
            }
           

            return retOffset;
        }

        /// <summary>
        /// The clone gets fresh copies of the three offsets but shares the font, the Pagina and the
        /// MsgObject instances. Events, Parent, Updating, RTL, MaxWidth, MaxHeight and undo links
        /// are not carried over.
        /// </summary>
        public object Clone()
        {
            Mensagem m = new Mensagem(_tipo,_rtf, _TextNoFormat,_fonte, _tamanho, _espacamento, _align,_rodar, _canRotate , _pisca, _SelectedWord,
                new Offset(LayerOffset.X,LayerOffset.Y) , new Offset(AlignOffset.X,AlignOffset.Y),new Offset(CustomOffset.X , CustomOffset.Y),MsgObjects,Pagina);
            m.isRGB = isRGB;
            return m;
        }
        /// <summary>
        /// Undo and redo states are clones linked to each other, forming a chain backwards through
        /// UndoValue.
        /// </summary>
        Mensagem UndoValue;
        Mensagem RedoValue;

        bool SELTEZA.IUndoRedo.CanUndo()
        {
            return UndoValue != null;
        }

        bool SELTEZA.IUndoRedo.CanRedo()
        {
            return RedoValue != null;
        }

        /// <summary>
        /// The current state is stored as redo and the previous undo state is loaded.
        /// </summary>
        void SELTEZA.IUndoRedo.ActionUndo()
        {
            // The current state is cloned as redo with a link back to this message. The chain then
            // steps one state back, and the older state's redo is pointed at this message. Call
            // only when CanUndo is true, because copy reads from UndoValue.
            Mensagem redo = (Mensagem)this.Clone();
            redo.UndoValue = this;
            RedoValue = redo;
            copy(UndoValue);
            UndoValue = UndoValue.UndoValue;
            if (UndoValue != null) UndoValue.RedoValue = this;
        }

        void SELTEZA.IUndoRedo.ActionRedo()
        {
            // Loads the redo state without moving the links, so repeated redo applies the same
            // state again.
            copy(RedoValue);
        }

        void copy(Mensagem m)
        {
            _tipo = m.Tipo;
            // Text goes through the setter first, which rebuilds objects and raises Changed; the
            // remaining fields are assigned directly after it, and neither the size nor the
            // offsets are copied.
            Text = m.Text;
            _fonte = m.Fonte;
            _align = m.Align;
            _rodar = m.Scroll;
            _canRotate = m.allowScroll;
            _pisca = m.Pisca;
            _espacamento = m.Spacing;
        }

        /// <summary>
        /// Page settings: ModoAuto decides how strictly the probes enforce limits, and corF is the
        /// background colour saved for messages without a parent group.
        /// </summary>
        public Pagina Pagina;
        /// <summary>
        /// When true, objects are merged into one with per-character colours, as for a message
        /// without a parent group.
        /// </summary>
        internal bool isRGB;
        #region caret move
        public bool Updating;
        /// <summary>
        /// A null parent selects the merged object mode and makes serialization save the page
        /// background colour.
        /// </summary>
        public Grupos.GrupoMensagens Parent;
        int? _SelectedWord;


       
        #endregion

        /// <summary>
        /// Zeroes every object offset and the custom offset; the layer and align offsets are kept.
        /// </summary>
        internal void OffsetCenter()
        {
            foreach (MsgObject obj in MsgObjects)
            {
                obj.Offset.X = 0;
                obj.Offset.Y = 0;
            }
            CustomOffset.X = 0;
            CustomOffset.Y = 0;
        }

        internal void OffsetCenterX()
        {
            CustomOffset.X = 0;
        }
        /// <summary>
        /// Moves the selected objects one step left, or the whole message when nothing is selected;
        /// a whole-message move also clears alignment. No Changed event is raised.
        /// </summary>
        internal void OffsetLeft()
        {
            if (SelectedObjects.Count > 0)
            {
                foreach (MsgObject obj in SelectedObjects)
                {
                    obj.Offset.X--;
                }
            }
            else 
            {
                CustomOffset.X--;
                _align = null;
            }
        }

        internal void OffsetRight()
        {
            if (SelectedObjects.Count > 0)
            {
                foreach (MsgObject obj in SelectedObjects)
                {
                    obj.Offset.X++;
                }
            }
            else 
            { 
                CustomOffset.X++; 
                _align = null;
            }
        }

        /// <summary>
        /// Vertical moves change only Y, so unlike the horizontal ones they leave alignment in
        /// place.
        /// </summary>
        internal void OffsetUp()
        {
            if (SelectedObjects.Count > 0)
            {
                foreach (MsgObject obj in SelectedObjects)
                {
                    obj.Offset.Y--;
                }
            }
            else CustomOffset.Y--;
        }

        internal void OffsetDown()
        {
            if (SelectedObjects.Count > 0)
            {
                foreach (MsgObject obj in SelectedObjects)
                {
                    obj.Offset.Y++;
                }
            }
            else CustomOffset.Y++;
        }
    }
}
