/*
 * Observable list that relays change notifications and takes part in the global undo stack. Add,
 * Insert, RemoveAt and Clear each raise Changed, and each added item is subscribed, so its own
 * changes come back out as an Update for its index. Before a change, SetOldValue stores a shallow
 * snapshot in OldValue and registers the list with UndoRedo; undo and redo swap snapshots and
 * bring the live list in line with them through Sync. DisableUndo starts true and this class sets
 * it to false only at the end of Sync.
 */
using System;
using System.Collections;
using SELTEZA.Serialization;
using SELTEZA.Events;
using System.Collections.Generic;
namespace SELTEZA.Grupos
{
    /// <summary>
    /// Every item must implement IChangedNotification; Add, Insert, RemoveAt, Clear and Sync cast
    /// to it, and the cast throws for any other item.
    /// </summary>
    public class Grupo : ArrayList, IUndoRedo, ICloneable, IChangedNotification
    {
        /// <summary>
        /// At or above this count, Add and Insert do nothing; Add then returns 0.
        /// </summary>
        public int MaxSize = int.MaxValue;
        protected bool DisableUndo = true;
        /// <summary>
        /// Snapshot taken before the latest recorded change. Because Clone copies OldValue and
        /// RedoValue, each snapshot points to the one before it, which forms the undo and redo
        /// chains.
        /// </summary>
        public Grupo OldValue = null;
        public Grupo RedoValue = null;

        private readonly object EventLock = new object();
        private ChangedEventHandler _Changed;

        public event ChangedEventHandler Changed
        {
            add
            {
                lock (EventLock)
                {
                    _Changed += value;
                }
            }
            remove
            {
                lock (EventLock)
                {
                    // Removing null drops every subscriber at once.
                    if (value == null)
                        _Changed = null;
                    else
                        _Changed -= value;
                }
            }
        }
        public void OnChanged(UpdateEventArgs e)
        {
            OnChanged(this, e);
        }
        /// <summary>
        /// When an item rather than this list raises the event, the same args object is rewritten
        /// into an Update for that item's index here and raised again with this list as the sender;
        /// e.Value is null if the item is no longer in the list.
        /// </summary>
        public void OnChanged(object sender, UpdateEventArgs e)
        {
            if (_Changed != null) // there are event subscribers
            {
                if(this==sender)
                    _Changed(sender, e);
                else
                {
                    e.Action = UpdateActions.Update;
                    e.Index = IndexOf(sender);
                    if (e.Index == -1)
                        e.Value = null;
                    else
                        e.Value = this[e.Index];
                    _Changed(this, e);
                }
            }
        }
        public override void RemoveAt(int index)
        {
            // The snapshot is taken before removal so that undo can bring the item back. The item
            // is then unsubscribed so it stops sending its changes into this list.
            SetOldValue();
            object obj = this[index];
            ((IChangedNotification)obj).Changed -= OnChanged;
            base.RemoveAt(index);
            OnChanged(new UpdateEventArgs(UpdateActions.Delete, index, obj));
        }
        /// <summary>
        /// Example: in a, b, c, d, e, Move(1, 4) removes b, which shifts the target down to 3, and
        /// inserts b there, giving a, c, d, b, e, with b placed before the item that was at 4.
        /// </summary>
        public void Move(int from,int to)
        {
            object itm = this[from];
            SetOldValue();
            // One snapshot covers the whole move. Undo is then turned off so that RemoveAt and
            // Insert do not record again, and the earlier setting is restored afterwards.
            bool semUndo = DisableUndo;
            DisableUndo = true;
            RemoveAt(from);
            if (to > from)
                to--;
            Insert(to, itm);
            DisableUndo = semUndo;
        }
        public virtual void SetOldValue()
        {
            // Changes made during Sync or Move are not recorded, because DisableUndo is set at
            // that point.
            if (DisableUndo) return;
            OldValue = (Grupo)Clone();
            UndoRedo.AddUndo(this);
        }
        public override int Add(object value)
        {
            if (Count < MaxSize)
            {
                SetOldValue();
                ((IChangedNotification)value).Changed += OnChanged;
                int ret=base.Add(value);
                // After base.Add, Count - 1 is the index of the new item.
                OnChanged(new UpdateEventArgs(UpdateActions.Add, Count - 1, value));
                return ret;
            }
            return 0;
        }
        public override void Insert(int index, object value)
        {
            if (Count < MaxSize)
            {
                SetOldValue();
                ((IChangedNotification)value).Changed += OnChanged;
                base.Insert(index, value);
                OnChanged(new UpdateEventArgs(UpdateActions.Insert, index, value));
            }
        }
        public override void Sort()
        {
            base.Sort();
            // Sends a single Sort notification with no index or value; the list controls rebuild
            // all their rows when they receive it.
            OnChanged(new UpdateEventArgs(UpdateActions.Sort, 0, null));
        }
        public override void Clear()
        {
            // Every item is unsubscribed first, so cleared items stop sending their changes into
            // this list.
            foreach (IChangedNotification obj in this) obj.Changed -= OnChanged;
            base.Clear();
            OnChanged(new UpdateEventArgs(UpdateActions.ClearAll, 0, null));
        }
        #region IUndoRedo Members
        void IUndoRedo.ActionUndo()
        {
            // OldValue is cloned so that its own OldValue link survives Sync. The current contents
            // become the redo target, and OldValue steps back one snapshot in the chain.
            Grupo restored = (Grupo)OldValue.Clone();
            Grupo current = (Grupo)Clone();
            Sync(restored);
            OldValue = restored.OldValue;
            RedoValue = current;
        }
        void IUndoRedo.ActionRedo()
        {
            if (RedoValue == null)
                return;
            Grupo restored = (Grupo)RedoValue.Clone();
            Grupo current = (Grupo)Clone();
            Sync(restored);
            RedoValue = restored.RedoValue;
            OldValue = current;
        }
        bool IUndoRedo.CanUndo()
        {
            return OldValue != null;
        }
        bool IUndoRedo.CanRedo()
        {
            return RedoValue != null;
        }
        /// <summary>
        /// Branches on count only. If g is longer, missing items are inserted at their positions in
        /// g; if it is shorter, items absent from g are removed; if the counts match, slots holding
        /// a different object are replaced. Example: with g = a, b, c and this = a, c, b is
        /// inserted at index 1.
        /// </summary>
        protected void Sync(Grupo g)
        {
            // Undo is turned off so these edits are not recorded as new undo steps.
            DisableUndo = true;
            if (g.Count > Count)
            {
                for (int t = 0; t < g.Count; t++)
                {
                    object obj = g[t];
                    if (!Contains(obj))
                        Insert(t, obj);
                }
            }
            else if (g.Count < Count)
            {
                int t = 0;
                while (t < Count)
                {
                    object obj = this[t];
                    if (!g.Contains(obj))
                        RemoveAt(IndexOf(obj));
                    else
                        t++;
                }
            }
            else if (g.Count == Count)
            {
                for (int t = 0; t < Count; t++)
                {
                    if (g[t] != this[t])
                    {
                        ((IChangedNotification)this[t]).Changed -= OnChanged;
                        // The base indexer neither subscribes nor notifies, so the unsubscribe,
                        // the resubscribe and the Update are done by hand.
                        this[t] = g[t];
                        ((IChangedNotification)this[t]).Changed += OnChanged;
                        OnChanged(new UpdateEventArgs(UpdateActions.Update, t, this[t]));
                    }
                }
            }
            // Leaves undo enabled afterwards, whatever it was before.
            DisableUndo = false;
        }
        public override object Clone()
        {
            // The clone is shallow, holding the same item objects, and it is always a plain Grupo
            // whatever the runtime type of this is.
            Grupo g = new Grupo();
            g.AddRange(this);
            g.MaxSize = MaxSize;
            g.OldValue = OldValue;
            g.RedoValue = RedoValue;
            return g;
        }
        #endregion
    }
}
