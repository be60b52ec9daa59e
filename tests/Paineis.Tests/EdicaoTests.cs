using System;
using System.Reflection;
using System.Windows.Forms;
using SELTEZA.Paineis;
using Xunit;

namespace Paineis.Tests
{
    public class EdicaoTests
    {
        const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance;

        static object Campo(object o, string nome)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(nome, Privado | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(nome);
        }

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
                for (int i = 0; i < 3; i++) duration.UpDown.UpButton();
                Assert.Equal(info[0].Duracao + "", duration.Text);
                Assert.Equal(8, info[0].Duracao);
                ((UpDownToolStrip)Campo(m, "Speed")).Text = "12";
                Assert.Equal(12, info[0].Speed);
                Assert.Equal(41, duration.GetPreferredSize(System.Drawing.Size.Empty).Width);
            }
        }

        [Fact]
        public void FieldTextStaysAsTypedThroughFocusChanges()
        {
            Mensagem msg = new Mensagem();
            msg.Text = "Porto";
            using (CampoTexto c = new CampoTexto())
            {
                c.Msg = msg;
                for (int i = 0; i < 3; i++) Chama(c, "Txt_Leave");
                Assert.Equal("Porto", c.Txt.Text);
                Assert.Equal("Porto", msg.Text);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(msg.RTF, @"\\par\b"));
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
                l.NewProject();
                ComboBox cmb = (ComboBox)Campo(l, "cmbDestino");
                ToolStripTextBox filtro = (ToolStripTextBox)Campo(l, "filterTextBox");
                Assert.Equal(100, filtro.GetPreferredSize(System.Drawing.Size.Empty).Width);
                cmb.SelectedIndex = 2;
                Chama(l, "filterTextBox_TextChanged");
                Assert.Equal(2, cmb.SelectedIndex);
                filtro.Text = "FA";
                Assert.Single(cmb.Items);
                Assert.Equal("200", ((Destino)cmb.SelectedItem).ID);
            }
        }
    }
}
