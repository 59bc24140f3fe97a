/*
 * Specialises the history holder for a Pattern by adding five change events, each with its own
 * raise method. Navigating history calls the overridden RefreshItem, which raises the palette,
 * layers, preview and info events and then HistoryChange through the base class. DisplayChange is
 * raised only by an explicit RefreshDisplay call. The class also carries per-item settings, render
 * mode and selected colour, that are not stored in the history, plus a last tool tab index shared
 * by all instances.
 */
using System;
using IxroVio.Patterns;

namespace Seldalia
{
	internal class CurrentPatternItem : CurrentItem
	{
		#region private variables
		/// <summary>
		/// Each backing delegate is changed under a lock on this instance when handlers are added
		/// or removed, as in the base class.
		/// </summary>
		private CurrentPatternItemChangeEventHandler PaletteChangeTarget;
		private CurrentPatternItemChangeEventHandler LayersChangeTarget;
		private CurrentPatternItemChangeEventHandler PreviewChangeTarget;
		private CurrentPatternItemChangeEventHandler InfoChangeTarget;
		private CurrentPatternItemChangeEventHandler DisplayChangeTarget;
		#endregion

		#region public events
		public event CurrentPatternItemChangeEventHandler PaletteChange
		{
			add
			{
				lock(this)
				{
					PaletteChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Combine(PaletteChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					PaletteChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Remove(PaletteChangeTarget, value);
				}
			}
		}
		
		public event CurrentPatternItemChangeEventHandler LayersChange
		{
			add
			{
				lock(this)
				{
					LayersChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Combine(LayersChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					LayersChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Remove(LayersChangeTarget, value);
				}
			}
		}

		public event CurrentPatternItemChangeEventHandler PreviewChange
		{
			add
			{
				lock(this)
				{
					PreviewChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Combine(PreviewChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					PreviewChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Remove(PreviewChangeTarget, value);
				}
			}
		}

		public event CurrentPatternItemChangeEventHandler InfoChange
		{
			add
			{
				lock(this)
				{
					InfoChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Combine(InfoChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					InfoChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Remove(InfoChangeTarget, value);
				}
			}
		}

		public event CurrentPatternItemChangeEventHandler DisplayChange
		{
			add
			{
				lock(this)
				{
					DisplayChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Combine(DisplayChangeTarget, value);
				}
			}
			remove
			{
				lock(this)
				{
					DisplayChangeTarget = (CurrentPatternItemChangeEventHandler) Delegate.Remove(DisplayChangeTarget, value);
				}
			}
		}
		#endregion

		#region instance properties
		public Pattern Pattern
		{
			// Casts the base class's stored object. Assigning replaces the live object without
			// recording anything, because only HistorySave adds a history entry.
			get { return (Pattern) StoredObject; }
			set { StoredObject = value; }
		}

		private IxroVio.ABPatternRenderMode fRenderMode;
		public IxroVio.ABPatternRenderMode RenderMode
		{
			get { return fRenderMode; }
			set { fRenderMode = value; }
		}

		/// <summary>
		/// Static, so one value is shared by every CurrentPatternItem rather than kept per pattern.
		/// </summary>
		public static int LastToolTab
		{
			get { return fLastToolTab; }
			set { fLastToolTab = value; }
		}
		#endregion

		#region constructor
		public CurrentPatternItem(Pattern Pattern) : base(Pattern)
		{
		}
		#endregion

		#region event methods
		public void RefreshPalette()
		{
			// The null check skips raising when no handler is subscribed; the other raise methods
			// follow the same rule.
			if(PaletteChangeTarget != null) PaletteChangeTarget();
		}

		public void RefreshLayers()
		{
			if(LayersChangeTarget != null) LayersChangeTarget();
		}

		public void RefreshPreview()
		{
			if(PreviewChangeTarget != null) PreviewChangeTarget();
		}

		public void RefreshInfo()
		{
			if(InfoChangeTarget != null) InfoChangeTarget();
		}
		
		public void RefreshDisplay()
		{
			if(DisplayChangeTarget != null) DisplayChangeTarget();
		}

		/// <summary>
		/// The pattern events are raised before base.RefreshItem, so HistoryChange subscribers run
		/// last, after the restored pattern has been announced.
		/// </summary>
		public override void RefreshItem()
		{
			RefreshPalette();
			RefreshLayers();
			RefreshPreview();
			RefreshInfo();

			base.RefreshItem();
		}
		#endregion

		#region tab access properties
		private static int fLastToolTab = 0;
		#endregion

		#region code settings
		private int fSelectedColor = 0;

		public int SelectedColor
		{
			get { return fSelectedColor; }
			// Accepts 0 up to and including PaletteEntries.Count: with 16 entries, values 0 to 16
			// are kept, and anything else is ignored, leaving the previous selection. Reading
			// Pattern here throws if no pattern is set.
			set { if ((value >= 0) && (value <= Pattern.PaletteEntries.Count)) fSelectedColor = value; }
		}
		#endregion
	}
}
