/*
 * Keeps an undo/redo history of cloned snapshots of one ICloneable object, capped at 30 entries.
 * HistorySave pushes a copy of the live object and discards any entries after the current
 * position. HistoryBack, HistoryForward and HistoryGoTo restore a copy of a chosen entry.
 * fHistoryIndex marks the entry that matches the live object, and it is -1 while the history is
 * empty. Saving raises HistoryChange, while navigation calls the virtual RefreshItem so subclasses
 * can raise their own events first.
 */
using System;
using System.Collections;

namespace Seldalia
{
	internal abstract class CurrentItem
	{
		#region private variables
		private ICloneable fStoredObject;
		private ArrayList fHistory;
		/// <summary>
		/// Backing delegate for HistoryChange; the accessors combine and remove handlers under a
		/// lock on this instance.
		/// </summary>
		private HistoryChangeEventHandler HistoryChangeTarget;
		private int maxhistorycount = 30;
		private int fHistoryIndex = -1;
		#endregion

        #region public events
		public event HistoryChangeEventHandler HistoryChange
		{
			add
			{
				lock(this)
				{
					HistoryChangeTarget = (HistoryChangeEventHandler) Delegate.Combine(HistoryChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					HistoryChangeTarget = (HistoryChangeEventHandler) Delegate.Remove(HistoryChangeTarget, value);
				}
			}
		}
		#endregion
		
		#region properties
		protected ICloneable StoredObject
		{
			get { return fStoredObject; }
			set { fStoredObject = value; }
		}
		#endregion

		#region constructor
		public CurrentItem(ICloneable StoredObject)
		{
			fStoredObject = StoredObject;
			fHistory = new ArrayList();
		}
		#endregion

		#region methods
		public void HistorySave(string Package, string Key, string Default)
		{
			ICloneable TheCurrent = null;
			// Cloning keeps later edits to the live object from altering the saved snapshot; a
			// null object is saved as null.
			if(fStoredObject != null) TheCurrent = (ICloneable) fStoredObject.Clone();
			HistoryItem item = new HistoryItem(TheCurrent, Package, Key, Default);
			
			// Drops redo entries beyond the current index: with 5 entries at index 2, entries 4
			// and 3 are removed, and the new entry then lands at index 3.
			for(int i = HistoryCount - 1; i > HistoryIndex; i--)
				fHistory.RemoveAt(i);

			// Evicts the oldest entry so the count never exceeds maxhistorycount.
			if(HistoryCount >= maxhistorycount)
				fHistory.RemoveAt(0);

			fHistory.Add(item);
			fHistoryIndex = fHistory.Count - 1;

			RefreshHistory();
		}

		public int HistoryCount
		{
			get { return fHistory.Count; }
		}

		public bool Modified
		{
			get
			{
				return fHistoryIndex >= 0 && fHistoryIndex < HistoryCount && ((HistoryItem) fHistory[fHistoryIndex]).Modified;
			}
			set
			{
				if(fHistoryIndex >= 0 && fHistoryIndex < HistoryCount)
				{
					// Clearing the flag marks every entry modified and then marks only the current
					// one unmodified.
					if(!value)
						for(int i = 0; i < HistoryCount; i++)
						{
							((HistoryItem) fHistory[i]).Modified = true;
						}

					((HistoryItem) fHistory[fHistoryIndex]).Modified = value;
				}
			}
		}
		
		public void HistoryBack()
		{
			HistoryGoTo(HistoryIndex - 1);
		}
		
		public void HistoryForward()
		{
			HistoryGoTo(HistoryIndex + 1);
		}

		public void HistoryGoTo(int Index)
		{
			if(HistoryCount > 0)
			{
				int TheIndex = Index;
				// Out-of-range targets are clamped, so HistoryBack at index 0 stays at 0 and still
				// restores and refreshes.
				if(TheIndex < 0) TheIndex = 0;
				if(TheIndex > HistoryCount - 1) TheIndex = HistoryCount - 1;

				ICloneable TheCurrent = ((HistoryItem) fHistory[TheIndex]).StoredObject;
				if(TheCurrent != null)
				{
					// Restores a clone so that editing the live object leaves the history entry
					// untouched.
					fStoredObject = (ICloneable) TheCurrent.Clone();
				}
				else
				{
					fStoredObject = null;
				}
				fHistoryIndex = TheIndex;
			}
			else fHistoryIndex = -1;

			RefreshItem();
		}

		public int HistoryIndex
		{
			get { return fHistoryIndex; }
		}
		
		public string HistoryName(int Index)
		{
			// Out-of-range indexes yield an empty string rather than throwing.
			if(Index >= 0 && Index < HistoryCount)
				return ((HistoryItem) fHistory[Index]).Name;
			else
				return "";
		}
		#endregion

		#region event methods
		public void RefreshHistory()
		{
			if(HistoryChangeTarget != null) HistoryChangeTarget();
		}
		
		public virtual void RefreshItem()
		{
			RefreshHistory();
		}
		#endregion
	}
}
