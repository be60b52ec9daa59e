/*
 * Global stack of IUndoRedo objects; action points at the last step that can be undone, and undo
 * and redo move it down and up.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace SELTEZA
{
	public static class UndoRedo
	{
		static ArrayList objectos = new ArrayList();
		static int action = -1;
		public static bool Activated=true;
		public static void AddUndo(object obj)
		{
			if(Activated)
			{
				// Recording a new step discards every redo step above action.
				while(objectos.Count>action+1)
				{
					objectos.RemoveAt(action+1);
				}
				objectos.Add(obj);
				action++;
			}
		}
		public static void Clear()
		{
			objectos.Clear();
			action=-1;
		}
		public static void ActionUndo()
		{
			if(objectos.Count==0 || action <0)
				return;
			((IUndoRedo)objectos[action]).ActionUndo();
			action--;
		}
		public static void ActionRedo()
		{
			if(objectos.Count==0 || action+1 >= objectos.Count)
				return;
			action++;
			((IUndoRedo)objectos[action]).ActionRedo();
		}
	}
}
