/*
 * Checks Grupo, the observable list behind the editors, and the controls that bind to it. It
 * covers change events and their indexes, the size cap, Move, undo and redo through the static
 * UndoRedo, and field lookup by name. It also covers big-endian index serialization and DropList,
 * Lista and ListaDrop following group edits. Item is a minimal element that raises its own Changed
 * events by hand and sorts by Nome. The assembly attribute turns off parallel test runs for the
 * whole test assembly, which matters because the tests share static state such as
 * Program.PROJECTO, UndoRedo and the settings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SELTEZA;
using SELTEZA.Events;
using SELTEZA.GestaoMemoria;
using SELTEZA.Grupos;
using SELTEZA.Listas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Paineis.Tests
{
    /// <summary>
    /// Element type for the tests. OnChanged raises Changed only when a handler is attached, and
    /// CompareTo orders by Nome with string.Compare, which places a null Nome first.
    /// </summary>
    public class Item : IChangedNotification, System.IComparable
    {
        public string Nome { get; set; }
        public int Valor;
        public string Nota;
        public Item(string nome) { Nome = nome; }
        public event ChangedEventHandler Changed;
        public void OnChanged(object sender, UpdateEventArgs e) { if (Changed != null) Changed(sender, e); }
        public override string ToString() { return Nome; }
        public int CompareTo(object o) { return string.Compare(Nome, ((Item)o).Nome); }
    }

    /// <summary>
    /// Grupo with DisableUndo cleared in its constructor, so its edits are recorded for UndoRedo.
    /// </summary>
    class GrupoComUndo : Grupo
    {
        public GrupoComUndo() { DisableUndo = false; }
    }

    public class GrupoTests
    {
        /// <summary>
        /// Subscribes to the group and logs, for each event, a new UpdateEventArgs holding its
        /// action, index and value, so the log never shares args objects with the group.
        /// </summary>
        static List<UpdateEventArgs> Escuta(Grupo g)
        {
            var l = new List<UpdateEventArgs>();
            g.Changed += (s, e) => l.Add(new UpdateEventArgs(e.Action, e.Index, e.Value));
            return l;
        }

        [Fact]
        public void MutationsRaiseEventsAndElementChangesBubbleAsUpdate()
        {
            var g = new Grupo();
            var ev = Escuta(g);
            Item a = new Item("a"), b = new Item("b"), c = new Item("c");
            g.Add(a); g.Add(b); g.Insert(0, c);
            Assert.Equal(new object[] { c, a, b }, g.ToArray());
            // b, now at index 2, reports an Add with index 99. The group is expected to pass it on
            // as an Update carrying b's own index 2 and b as its value.
            b.OnChanged(b, new UpdateEventArgs(UpdateActions.Add, 99, null));
            // Removes a, leaving c, b. b's next change then reports index 1 and a's change reports
            // nothing, giving six events in all.
            g.RemoveAt(1);
            b.OnChanged(b, new UpdateEventArgs(UpdateActions.Add, 0, null));
            a.OnChanged(a, new UpdateEventArgs(UpdateActions.Add, 0, null));
            Assert.Equal(new[] { UpdateActions.Add, UpdateActions.Add, UpdateActions.Insert, UpdateActions.Update, UpdateActions.Delete, UpdateActions.Update },
                ev.ConvertAll(e => e.Action).ToArray());
            Assert.Equal(2, ev[3].Index);
            Assert.Same(b, ev[3].Value);
            Assert.Equal(1, ev[5].Index); // a removed element no longer reports through the group
        }

        [Fact]
        public void MaxSizeRefusesAddAndInsert()
        {
            var g = new Grupo { MaxSize = 1 };
            g.Add(new Item("a"));
            // With MaxSize 1 and one element already in, Add refuses the second item and returns
            // 0.
            Assert.Equal(0, g.Add(new Item("b")));
            // Insert is refused in the same way, so the group still holds only the first item.
            g.Insert(0, new Item("c"));
            Assert.Single(g);
        }

        [Fact]
        public void MoveDownLandsOneBeforeTarget()
        {
            var g = new Grupo();
            for (int i = 0; i < 5; i++) g.Add(new Item(i.ToString()));
            // Moving down: element 1, taken from index 1 with target 4, lands at index 3, one
            // before the target. Moving up, as in Move(3, 0), lands at the target itself.
            g.Move(1, 4);
            Assert.Equal("0 2 3 1 4", string.Join(" ", g.ToArray()));
            g.Move(3, 0);
            Assert.Equal("1 0 2 3 4", string.Join(" ", g.ToArray()));
        }

        [Fact]
        public void UndoAndRedoThroughUndoRedo()
        {
            // UndoRedo is static and shared, so it is cleared before and after the test to keep
            // other tests' actions out of its stacks.
            UndoRedo.Clear();
            var g = new GrupoComUndo();
            Item a = new Item("a"), b = new Item("b"), c = new Item("c");
            g.Add(a); g.Add(b); g.Add(c);
            g.RemoveAt(0);
            Assert.Equal("b c", string.Join(" ", g.ToArray()));
            // The first undo reverses RemoveAt, the second reverses the Add of c, and the redo
            // replays that Add.
            UndoRedo.ActionUndo();
            Assert.Equal("a b c", string.Join(" ", g.ToArray()));
            UndoRedo.ActionUndo();
            Assert.Equal("a b", string.Join(" ", g.ToArray()));
            UndoRedo.ActionRedo();
            Assert.Equal("a b c", string.Join(" ", g.ToArray()));
            // a new edit drops the redo branch
            UndoRedo.ActionUndo();
            // Once c is undone, adding d leaves nothing for ActionRedo to replay, so the list
            // stays a b d.
            g.Add(new Item("d"));
            UndoRedo.ActionRedo();
            Assert.Equal("a b d", string.Join(" ", g.ToArray()));
            UndoRedo.Clear();
        }

        [Fact]
        public void ValorCampoReadsIndexPropertiesAndFields()
        {
            var it = new Item("x") { Valor = 4 };
            // With INDEX the row index passed in is returned as text, and INDEX.PADLEFT.3.0 pads
            // it to three characters (7 becomes 007). Any other name reads a property (Nome) or a
            // public field (Valor). A null property or an unset string field yields an empty
            // string.
            Assert.Equal("007", ListStaticFunc.ValorCampo(7, it, typeof(Item), "INDEX.PADLEFT.3.0"));
            Assert.Equal("12", ListStaticFunc.ValorCampo(12, it, typeof(Item), "INDEX"));
            Assert.Equal("x", ListStaticFunc.ValorCampo(0, it, typeof(Item), "Nome"));
            Assert.Equal("4", ListStaticFunc.ValorCampo(0, it, typeof(Item), "Valor"));
            it.Nome = null;
            Assert.Equal("", ListStaticFunc.ValorCampo(0, it, typeof(Item), "Nome"));
            Assert.Equal("", ListStaticFunc.ValorCampo(0, it, typeof(Item), "Nota"));
        }

        [Fact]
        public void IndiceWritesMostSignificantByteFirst()
        {
            var i = new Indice { new MemAddress(0x01020304), new MemAddress(-1) };
            // Each MemAddress is written as four bytes, most significant first: 0x01020304 becomes
            // 1 2 3 4, and -1 becomes its two's-complement form 255 255 255 255.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 255, 255, 255, 255 }, i.Serialize().ToArray());
        }

        [Fact]
        public void DropListFollowsTheGroup()
        {
            var g = new Grupo();
            g.Add(new Item("b"));
            using (var d = new DropList())
            {
                // Binds the combo to the group showing Nome. b is already in, so adding a puts it
                // at index 1, and the binding is expected to select the new item.
                d.SetBinding(g, typeof(Item), "Nome");
                Item a = new Item("a");
                g.Add(a);
                Assert.Equal(1, d.SelectedIndex);
                g.Insert(0, new Item("c"));
                Assert.Equal(new object[] { "c", "b", "a" }, ItemsOf(d));
                a.Nome = "z";
                // The rename to z must appear in the combo once the element raises Update and the
                // group passes it on.
                a.OnChanged(a, new UpdateEventArgs(UpdateActions.Update, 0, a));
                g.RemoveAt(0);
                Assert.Equal(new object[] { "b", "z" }, ItemsOf(d));
            }
        }

        [Fact]
        public void ListaRowsFollowTheGroup()
        {
            var g = new Grupo();
            g.Add(new Item("b"));
            using (var l = new Lista())
            {
                // Binds the list with a Nome column and an INDEX column. After adding a, inserting
                // c at 0 and removing index 1 (b), the rows must read c, a, with 0 in row 0's
                // index column.
                l.SetBinding(g, typeof(Item), "Nome", "INDEX");
                g.Add(new Item("a"));
                g.Insert(0, new Item("c"));
                g.RemoveAt(1);
                Assert.Equal(new[] { "c", "a" }, new[] { l.Items[0].Text, l.Items[1].Text });
                Assert.Equal("0", l.Items[0].SubItems[1].Text);
                // Sort orders the group with Item.CompareTo, that is by Nome.
                g.Sort(); // rebuilt from the group
                Assert.Equal(new[] { "a", "c" }, new[] { l.Items[0].Text, l.Items[1].Text });
            }
        }

        [Fact]
        public void ListaDropShowsEachAddedItemOnce()
        {
            var g = new Grupo();
            g.Add(new Item("zeta"));
            using (var l = new ListaDrop())
            {
                // ListaDrop also takes a second Grupo in SetBinding. Adding eta must add a single
                // row, making two rows in all.
                l.SetBinding(g, typeof(Item), new Grupo(), "Nome");
                g.Add(new Item("eta"));
                Assert.Equal(new[] { "zeta", "eta" }, new[] { l.Items[0].Text, l.Items[1].Text });
                Assert.Equal(2, l.Items.Count);
                Grupo outro = new Grupo();
                // Rebinding to another group must unhook the list from the first: the reflection
                // read expects g's private _Changed delegate field to be null afterwards.
                l.SetBinding(outro, typeof(Item), new Grupo(), "Nome");
                Assert.Null(typeof(Grupo).GetField("_Changed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g));
                // A plain-text drop of x;abc with the Move effect, passed to the private
                // OnDragDrop handler, must not add anything to the bound group.
                var texto = new DragEventArgs(new DataObject(DataFormats.Text, "x;abc"), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                typeof(ListaDrop).GetMethod("OnDragDrop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(object), typeof(DragEventArgs) }, null).Invoke(l, new object[] { l, texto });
                Assert.Empty(outro);
            }
            // Binds a list that has no columns while automatic column sizing is on; the test
            // passes as long as this does not throw.
            using (var l = new Lista { AutoSizeColumnsAutomatically = true })
                l.SetBinding(g, typeof(Item), "Nome"); // no columns yet
        }

        /// <summary>
        /// Copies a ComboBox's items into an array so xUnit can compare them element by element.
        /// </summary>
        internal static object[] ItemsOf(ComboBox d)
        {
            var o = new object[d.Items.Count];
            d.Items.CopyTo(o, 0);
            return o;
        }
    }
}
