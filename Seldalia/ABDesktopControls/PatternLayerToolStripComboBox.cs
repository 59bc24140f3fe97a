/*
 * Drop-down list of a Pattern's layers, each wrapped in an item whose text is the layer name, or a
 * localized no-name placeholder, followed by a localized tag for the layer type. The control
 * remembers the selected layer by its Id rather than by its position. Because of that, reassigning
 * Pattern after layers are added, removed or reordered reselects the same layer where it can, and
 * otherwise falls back to the last layer. When the language changes, every item is reassigned so
 * its text is rebuilt.
 */
using System;
using System.Windows.Forms;
using IxroVio;
using System.ComponentModel;
using CyneRa;
using IxroVio.Patterns;

namespace ABDesktopControls
{
	public class PatternLayerToolStripComboBox : ToolStripComboBox
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Id of the selected layer, or -1 when there is none; the Pattern setter uses it to find
		/// the same layer again in a rebuilt list.
		/// </summary>
		private int fOldLayerId = -1;
		private Pattern fPattern = null;
		private ConfigManager cmgr;

		private class WarstwaListItem
		{
			private PatternLayer fLayer = null;

			public WarstwaListItem(PatternLayer Layer)
			{
				fLayer = Layer;
			}

			public PatternLayer Layer
			{
				get { return fLayer; }
			}

			/// <summary>
			/// Computed every time the combo box displays the item, so the placeholder and type
			/// tags follow the current language. A layer can match more than one type check, and
			/// then it gets one tag for each.
			/// </summary>
			public override string ToString()
			{
				string res = "";

				if (fLayer != null)
					res = fLayer.Name;

				if (res.Trim() == "")
					res = "<" + LocalizationManager.Instance.GetValue("Common", "NoName", "Bez nazwy") + ">";

				if (fLayer != null)
				{
					if (fLayer is TextPatternLayer)
					{
						res = res + " [" + LocalizationManager.Instance.GetValue("Common", "Text", "Tekst") + "]";
					}

					if (fLayer is ShapePatternLayer)
					{
						res = res + " [" + LocalizationManager.Instance.GetValue("Common", "Shape", "Kształt") + "]";
					}

					if (fLayer is RasterPatternLayer)
					{
						res = res + " [" + LocalizationManager.Instance.GetValue("Common", "Raster", "Raster") + "]";
					}

					if (fLayer is ContoursPatternLayer)
					{
						res = res + " [" + LocalizationManager.Instance.GetValue("Common", "Contours", "Kontury") + "]";
					}
				}
				
				return res;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
			}


			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public PatternLayerToolStripComboBox()
		{
			InitializeComponent();

			this.DropDownStyle = ComboBoxStyle.DropDownList;

			cmgr = ConfigManager.Instance;
			cmgr.ApplicationLanguageChange += this.OnLanguageChange;
		}

		private void LoadLanguage()
		{
			// Reassigning each item to itself makes the combo box display it again, which calls
			// ToString and picks up the new language without changing the selection.
			for (int i = 0; i < this.Items.Count; i++)
			{
				this.Items[i] = this.Items[i];
			}
		}

		private void OnLanguageChange()
		{
			this.LoadLanguage();
		}

		public int LayerIndex
		{
			get { return this.SelectedIndex; }
			// Out-of-range values select the last item instead. For example, with 3 layers a value
			// of 7 selects index 2; with no layers the result is -1.
			set
			{
				this.SelectedIndex = -1;
				fOldLayerId = -1;

				if (this.fPattern != null)
				{
					if (value >= 0 && value < this.fPattern.Layers.Count)
					{
						this.SelectedIndex = value;
					}
					else
					{
						this.SelectedIndex = this.Items.Count-1;
					}

					if (this.SelectedIndex >= 0 && this.SelectedIndex < this.fPattern.Layers.Count)
					{
						fOldLayerId = this.fPattern.Layers[this.SelectedIndex].Id;
					}
				}
			}
		}

		public Pattern Pattern
		{
			get { return fPattern; }
			set
			{
				if (value != null)
				{
					fPattern = value;

					this.Items.Clear();

					for (int i = 0; i < fPattern.Layers.Count; i++)
					{
						PatternLayer pl = fPattern.Layers[i];
						WarstwaListItem wli = new WarstwaListItem(pl);
						this.Items.Add(wli);
					}

					// The remembered Id is looked up in the new layer list. If it is not found, or
					// no Id was remembered, the last layer is selected; with zero layers that
					// index is -1, which means no selection.
					if (fOldLayerId >= 0)
					{
						int newIndex = this.fPattern.Layers.GetById(this.fOldLayerId);
						if (newIndex >= 0)
						{
							this.SelectedIndex = newIndex;
						}
						else
						{
							this.SelectedIndex = this.Items.Count-1;
						}
					}
					else
					{
						this.SelectedIndex = this.Items.Count-1;
					}

					if (this.SelectedIndex >= 0 && this.SelectedIndex < this.fPattern.Layers.Count)
					{
						this.fOldLayerId = this.fPattern.Layers[this.SelectedIndex].Id;
					}
					else
					{
						this.fOldLayerId = -1;
					}

				}
				else
				{
					this.fPattern = null;
					this.Items.Clear();
					this.SelectedIndex = -1;
					this.fOldLayerId = -1;
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Any selection change, whether from the user or from code, refreshes the remembered
			// Id so a later Pattern rebuild follows it.
			this.fOldLayerId = -1;

			if (this.fPattern != null)
			{
				if (this.SelectedIndex >= 0 && this.SelectedIndex < this.fPattern.Layers.Count)
				{
					this.fOldLayerId = this.fPattern.Layers[this.SelectedIndex].Id;
				}
			}

			base.OnSelectedIndexChanged(e);
		}

	}
}
