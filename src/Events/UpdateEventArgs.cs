/*
 * Carries one change notification from a group: the kind of action, the position it concerns and
 * the affected item.
 */
using System;

namespace SELTEZA.Events
{
    public class UpdateEventArgs:EventArgs
    {
        public UpdateActions Action;
        public int Index;
        public object Value;
        public UpdateEventArgs(UpdateActions action, int index, object value)
        {
            Action = action;
            Index = index;
            Value = value;
        }
    }
}
