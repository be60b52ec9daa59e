/*
 * Drives the sign editors' controls through their private fields and event handlers. It checks
 * that edits reach the page model and survive focus changes, filtering, number-type switches,
 * scrolling and text cutting. Campo and Chama are the reflection helpers the tests lean on. Each
 * test first replaces the shared static Program.PROJECTO with a fresh Projecto, because the
 * controls read configs and destinations from it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SELTEZA.Paineis;
using Xunit;

namespace Paineis.Tests
{
    public class EdicaoTests
    {
        /// <summary>
        /// Private instance members only; Campo adds DeclaredOnly so that each level of the
        /// hierarchy is searched on its own.
        /// </summary>
        const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private field by walking from the runtime type up through its base types,
        /// because GetField on a derived type does not return private fields declared in a base
        /// class. It throws MissingFieldException when no level declares the name.
        /// </summary>
        static object Campo(object o, string nome)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nome, Privado | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(nome);
        }

        /// <summary>
        /// Invokes a private event handler by name, passing the control itself as sender and
        /// EventArgs.Empty. The handler must therefore take (object, EventArgs) and must have no
        /// overloads under that name.
        /// </summary>
        static void Chama(object o, string nome)
        {
            o.GetType().GetMethod(nome, Privado).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        [Fact]
        public void DurationAndSpeedArrowsReachThePage()
        {
            Program.PROJECTO = new Projecto();
            ConfigPainel cfg = new ConfigPainel(112, 16, DisplayTypes.Mono);
            Program.PROJECTO.configs.Add(cfg);
            using (ModuloPainel m = new ModuloPainel(cfg, 0))
            {
                InfoIndicador info = new InfoIndicador();
                m.LoadInfo(info);
                UpDownToolStrip duration = (UpDownToolStrip)Campo(m, "Duration");
                // Three presses of the spinner's up arrow. The asserts expect the box text and the
                // first page's Duracao to agree at 8, so each press must be written through to the
                // loaded InfoIndicador.
                for (int i = 0; i < 3; i++) duration.UpDown.UpButton();
                Assert.Equal(info[0].Duracao + "", duration.Text);
                Assert.Equal(8, info[0].Duracao);
                ((UpDownToolStrip)Campo(m, "Speed")).Text = "12";
                Assert.Equal(12, info[0].Speed);
                Assert.Equal(41, duration.GetPreferredSize(System.Drawing.Size.Empty).Width);
                // Unloads the info before the module is disposed.
                m.LoadInfo(null);
            }
        }

        [Fact]
        public void FieldTextStaysAsTypedThroughFocusChanges()
        {
            Program.PROJECTO = new Projecto();
            Mensagem msg = new Mensagem();
            msg.Text = "Porto";
            using (CampoTexto c = new CampoTexto())
            {
                c.Msg = msg;
                // Leaving the box repeatedly must not alter the text or add extra paragraphs to
                // the message's RTF.
                for (int i = 0; i < 3; i++) Chama(c, "Txt_Leave");
                Assert.Equal("Porto", c.Txt.Text);
                Assert.Equal("Porto", msg.Text);
                // The pattern counts the control word \par only when a word boundary follows, so
                // \pard is not counted; exactly one paragraph mark is expected.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(msg.RTF, @"\\par\b"));
                // An emptied box must still be empty after Txt_Leave runs.
                c.Txt.Text = "";
                Chama(c, "Txt_Leave");
                Assert.Equal("", c.Txt.Text);
            }
        }

        [Fact]
        public void FilterSelectsOnlyWhenItsTextChanges()
        {
            Program.PROJECTO = new Projecto();
            Program.PROJECTO.configs.Add(new ConfigPainel(112, 16, DisplayTypes.Mono));
            foreach (string[] d in new[] { new[] { "100", "Lisboa" }, new[] { "200", "Faro" }, new[] { "400", "Evora" } })
                Program.PROJECTO.grupoDestinos.Add(new Destino(d[0], d[1]));
            using (ListaDestinos l = new ListaDestinos())
            {
                // NewProject is expected to fill the combo from the project's three destinations.
                l.NewProject();
                ComboBox cmb = (ComboBox)Campo(l, "cmbDestino");
                ToolStripTextBox filtro = (ToolStripTextBox)Campo(l, "filterTextBox");
                Assert.Equal(100, filtro.GetPreferredSize(System.Drawing.Size.Empty).Width);
                cmb.SelectedIndex = 2;
                // Calling the handler while the filter text is unchanged must keep the current
                // selection at index 2.
                Chama(l, "filterTextBox_TextChanged");
                Assert.Equal(2, cmb.SelectedIndex);
                // Setting Text raises TextChanged by itself. FA is upper case and only Faro
                // contains those letters, so the single surviving item, ID 200, requires a match
                // that ignores case, and that item must then be selected.
                filtro.Text = "FA";
                Assert.Single(cmb.Items);
                Assert.Equal("200", ((Destino)cmb.SelectedItem).ID);
            }
        }

        [Fact]
        public void NumberAlignmentButtonsComeBackAfterAnRgbNumber()
        {
            Program.PROJECTO = new Projecto();
            // Two independent number messages, each taken from a fresh InfoIndicador page; only
            // the first is flagged as RGB.
            Mensagem rgb = new InfoIndicador()[0].Num, num = new InfoIndicador()[0].Num;
            rgb.Text = "12"; rgb.isRGB = true;
            num.Text = "34";
            using (CampoNumerico c = new CampoNumerico())
            {
                c.Msg = rgb;
                // Shows the RGB number first, then a plain one. AlignLeft must end up enabled, so
                // whatever the RGB message did to the alignment buttons must not persist.
                c.ActualizarEstado(false);
                c.Msg = num;
                c.ActualizarEstado();
                Assert.True(((ToolStripButton)Campo(c, "AlignLeft")).Enabled);
            }
        }

        [Fact]
        public void ScrollingRightToLeftWrapsEveryFullWidth()
        {
            Program.PROJECTO = new Projecto();
            // A 32 x 8 sign with a right-to-left scrolling line long enough that its rendered
            // width FullWCR exceeds the 32 columns.
            ConfigPainel cfg = new ConfigPainel(32, 8, DisplayTypes.Mono);
            Pagina pg = new InfoIndicador()[0];
            pg[0].Text = "LISBOA ORIENTE 12";
            pg[0].Scroll = true;
            pg[0].RTL = true;
            using (Painel p = new Painel())
            {
                p.Config = cfg;
                p.ResizePainel(32, 8);
                p.Pag = pg;
                ((Multimedia.Timer)Campo(p, "timerRodar")).Stop();
                int largura = ((BitMaps)Campo(p, "bmps")).FullWCR;
                Assert.True(largura > 32);
                FieldInfo offset = typeof(Painel).GetField("OffsetX", Privado);
                MethodInfo actualizar = typeof(Painel).GetMethod("Actualizar", Privado);
                var quadros = new System.Collections.Generic.List<string>();
                // Renders every offset from 0 to twice the full width minus one. Each frame is
                // reduced to a sorted list of lit x,y points, so the comparison does not depend on
                // dictionary order.
                for (int k = 0; k < 2 * largura; k++)
                {
                    offset.SetValue(p, k);
                    actualizar.Invoke(p, null);
                    var pontos = new System.Collections.Generic.List<string>();
                    foreach (var l in p.LedsAcesosR.Values) foreach (var r in l) pontos.Add(r.X + "," + r.Y);
                    pontos.Sort();
                    quadros.Add(string.Join(" ", pontos));
                }
                // Frame k must equal frame k + largura, so the scroll repeats with a period of
                // exactly the full text width.
                for (int k = 0; k < largura; k++) Assert.Equal(quadros[k], quadros[k + largura]);
                // Frames 1 and 2 must differ, which shows the text actually moves from one offset
                // to the next.
                Assert.NotEqual(quadros[1], quadros[2]);
                // The render cache must hold no more entries than there are distinct offsets in
                // one period.
                Assert.True(((System.Collections.IDictionary)Campo(p, "cache")).Count <= largura);
            }
        }

        [Fact]
        public void MessageCutsFontsAndMergedTextFollowItsOwnText()
        {
            Program.PROJECTO = new Projecto();
            Pagina pg = new InfoIndicador()[0];
            pg[0].Text = "AB";
            // Cutting text shortens AB to A; an empty text has nothing to cut, so the call returns
            // false.
            pg[0].EncolheCortandoTexto();
            Assert.Equal("A", pg[0].Text);
            pg[1].Text = "";
            Assert.False(pg[1].EncolheCortandoTexto());
            // For each family, a Hebrew text given a new Font and Tamanho must report back exactly
            // the family that was set.
            foreach (string familia in new[] { "DejaVu Sans", "DejaVu Serif" })
            {
                pg[2].Text = "\u05E9\u05DC\u05D5\u05DD";
                pg[2].Fonte = new System.Drawing.Font(familia, 8);
                pg[2].Tamanho = 21;
                Assert.Equal(familia, pg[2].FontFamily.Name);
            }
            // Setting Text on a cloned message must carry through to its first MsgObject.
            Mensagem solta = (Mensagem)pg[0].Clone();
            solta.Text = "LISBOA ORIENTE";
            Assert.Equal("LISBOA ORIENTE", solta.MsgObjects[0].Text);
        }
    }
}
