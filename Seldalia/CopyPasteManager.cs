/*
 * Keeps one private clipboard pattern for an embroidery-style pattern editor and moves layer
 * content into and out of it. Cut, Copy, CopyMerged, CopyLayer and CutLayer each rebuild that
 * clipboard from a rectangle or a whole layer. While doing so, they shrink its palette to only the
 * thread colors that are used, renumbering cell and entry colors to match. Paste maps each
 * clipboard color back into the target pattern's palette and appends copies of the clipboard
 * layers as new layers. The copy and cut methods reset and then set the paste flag, and all of
 * them except Paste raise OnChange at the end, even when nothing was copied.
 */
using System;
using System.Collections;
using CyneRa;
using IxroVio.Patterns;
using IxroVio.Threads;

namespace Seldalia
{
	/// <summary>
	/// Its state is the clipboard pattern plus the flag saying whether Paste may use it; every copy
	/// or cut replaces both.
	/// </summary>
	internal class CopyPasteManager
	{
		/// <summary>
		/// Raised after every copy or cut attempt, whether or not anything was captured, so
		/// listeners can refresh from CanPaste.
		/// </summary>
		public event CopyPasteEventHandler OnChange;
		/// <summary>
		/// Cleared at the start of each rectangle copy or cut and set only when content was
		/// captured; Paste does nothing while it is false.
		/// </summary>
		public bool fCanPaste=false;
		/// <summary>
		/// Clipboard pattern holding the copied layers and their own compacted palette; colors
		/// stored in it are 1-based indexes into that palette.
		/// </summary>
		private Pattern fPastePattern;

		public CopyPasteManager()
		{
			
		}
		/// <summary>
		/// Builds a fresh clipboard pattern from one whole layer of a raster, shape, text or
		/// contours type, placed at the origin. Returns true only when one of those types was
		/// copied; an out-of-range index, a null pattern or another layer type returns false. For a
		/// null pattern or a bad index, the previous clipboard is left in place.
		/// </summary>
		private bool PerformCopyLayer(Pattern Pattern, int Layer)
		{
			bool tmpN=false;
			if(Pattern!=null && Layer>=0 && Layer<Pattern.Layers.Count)
			{
				// The clipboard pattern takes the layer's own size, so pasted content starts at
				// its top-left corner.
				fPastePattern=new Pattern(Pattern.Layers[Layer].Width, Pattern.Layers[Layer].Height);
				if(Pattern.Layers[Layer] is RasterPatternLayer)
				{
					RasterPatternLayer pl1=(RasterPatternLayer)Pattern.Layers[Layer];
					RasterPatternLayer pl2=new RasterPatternLayer("", 0, 0, pl1.Width, pl1.Height);
					fPastePattern.Layers.Add(pl2);
					pl2.Active=pl1.Active;
					// Maps a source palette index (0-based) to its new compact index in the
					// clipboard palette, in order of first appearance.
					SortedList table2=new SortedList();
					int width=pl1.Width, height=pl1.Height;
					int nr=0;
					for(int y=0; y<height; y++)
					{
						for(int x=0; x<width; x++)
						{
							// Cell values are 1-based palette indexes with 0 meaning empty, which
							// is why the lookup index is value minus one.
							if(pl1[x,y]>0)
							{
								int index=pl1[x,y]-1;
								if(!(table2.ContainsKey(index)))
								{
									table2.Add(index, nr);
									ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
									// A new ThreadColor is built from the source fields, so the
									// clipboard palette entry is a separate object from the source
									// one.
									ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
									fPastePattern.PaletteEntries.Add(tmpcol2);
									// Example: source cells 7, 3, 7 become table {6→0, 2→1} and
									// clipboard cells 1, 2, 1.
									pl2[x, y]=nr+1;
									nr++;
								}
								else
								{
									pl2[x, y]=(int)(table2[index])+1;
								}
							}
							else
							{
								pl2[x, y]=0;
							}
						}
					}
					tmpN=true;
				}
				else if(Pattern.Layers[Layer] is ShapePatternLayer)
				{
					ShapePatternLayer pl1=(ShapePatternLayer)Pattern.Layers[Layer];
					ShapePatternLayer pl2=new ShapePatternLayer("");
					fPastePattern.Layers.Add(pl2);
					pl2.Active=pl1.Active;
					pl2.BorderWidth=pl1.BorderWidth;
					pl2.Width=pl1.Width;
					pl2.Height=pl1.Height;
					// The shape is moved to the clipboard origin; only its size and style are
					// kept.
					pl2.X=0;
					pl2.Y=0;
					pl2.ShapeType=pl1.ShapeType;
					// Color 0 means no color, so no palette entry is added for it.
					if(pl1.Color>0)
					{
						ThreadColor tmpcol1=Pattern.PaletteEntries[pl1.Color-1].ThreadColor;
						ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
						fPastePattern.PaletteEntries.Add(tmpcol2);
						pl2.Color=fPastePattern.PaletteEntries.Count;
					}
					else
					{
						pl2.Color=0;
					}
					if(pl1.FillColor>0)
					{
						// When the fill equals the border color, no second entry is added and the
						// fill reuses the last added entry. When the fill differs, a new entry is
						// added and the fill points to it.
						if(pl1.FillColor!=pl1.Color)
						{
							ThreadColor tmpcol3=Pattern.PaletteEntries[pl1.FillColor-1].ThreadColor;
							ThreadColor tmpcol4=new ThreadColor(tmpcol3.Name, tmpcol3.PaletteName, tmpcol3.R, tmpcol3.G, tmpcol3.B);
							fPastePattern.PaletteEntries.Add(tmpcol4);
						}
						pl2.FillColor=fPastePattern.PaletteEntries.Count;
					}
					else
					{
						pl2.FillColor=0;
					}
					tmpN=true;
				}
				else if(Pattern.Layers[Layer] is TextPatternLayer)
				{
					TextPatternLayer pl1=(TextPatternLayer)Pattern.Layers[Layer];
					TextPatternLayer pl2=new TextPatternLayer("", pl1.Text);
					fPastePattern.Layers.Add(pl2);
					pl2.Active=pl1.Active;
					pl2.X=0;
					pl2.Y=0;
					// The font is cloned so the clipboard layer does not share the Font object
					// with the source layer.
					pl2.Font=(System.Drawing.Font)pl1.Font.Clone();
					pl2.Width=pl1.Width;
					pl2.Height=pl1.Height;
					if(pl1.Color>0)
					{
						ThreadColor tmpcol1=Pattern.PaletteEntries[pl1.Color-1].ThreadColor;
						ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
						fPastePattern.PaletteEntries.Add(tmpcol2);
						pl2.Color=fPastePattern.PaletteEntries.Count;
					}
					else
					{
						pl2.Color=0;
					}
					tmpN=true;
				}
				else if(Pattern.Layers[Layer] is ContoursPatternLayer)
				{
					ContoursPatternLayer pl1=(ContoursPatternLayer)Pattern.Layers[Layer];
					ContoursPatternLayer pl2=new ContoursPatternLayer("");
					fPastePattern.Layers.Add(pl2);
					pl2.Active=pl1.Active;
					pl2.X=0;
					pl2.Y=0;
					pl2.Width=pl1.Width;
					pl2.Height=pl1.Height;
					// Same first-appearance compaction as for raster cells, applied to each
					// contour entry's color.
					SortedList table2=new SortedList();
					int nr=0;
					for(int i=0; i<pl1.EntriesCount; i++)
					{
						ContoursEntry e1=pl1.GetEntry(i);
						// Null entries are skipped, so the clipboard layer may hold fewer entries
						// than the source.
						if(e1!=null)
						{
							ContoursEntry entry2=new ContoursEntry();
							entry2.X1=e1.X1; entry2.X2=e1.X2; entry2.Y1=e1.Y1; entry2.Y2=e1.Y2;
							entry2.LineHeight=e1.LineHeight;
							if(e1.Color>0)
							{
								int index=e1.Color-1;
								if(!(table2.ContainsKey(index)))
								{
									table2.Add(index, nr);
									ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
									ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
									fPastePattern.PaletteEntries.Add(tmpcol2);
									entry2.Color=nr+1;
									nr++;
								}
								else
								{
									entry2.Color=(int)(table2[index])+1;
								}
							}
							// Appending at EntriesCount keeps the source entry order.
							pl2.InsertEntry(pl2.EntriesCount, entry2);
						}
					}
					tmpN=true;
				}
			}
			return tmpN;
		}

		/// <summary>
		/// funkcja tnij
		/// </summary>
		public void Cut(Pattern Pattern, int LayerNr, int X, int Y, int Width, int Height)
		{
			// Reset first, so a failed or empty cut leaves nothing pasteable even if an older
			// clipboard exists.
			fCanPaste=false;
			int realx=X, realw=Width;
			// A negative width means the drag went left. Example: X=10, Width=-4 gives realx=6,
			// realw=4.
			if(Width<0) {realx=X+Width; realw=-Width;}
			int realy=Y, realh=Height;
			if(Height<0) {realy=Y+Height; realh=-Height;}
			if(Pattern!=null && LayerNr>=0 && LayerNr<Pattern.Layers.Count)
			{
				PatternLayer layer=Pattern.Layers[LayerNr];
				// wspolrzedne bezwzgledne w warstwie (judac po mszarze wydruku)
				int lx1=0, lx2=0, ly1=0, ly2=0;
				// Converts pattern coordinates into the layer's own coordinates by subtracting its
				// offset.
				lx1=realx-layer.X;
				lx2=realx-layer.X+realw;
				// Clamps the range to the layer. Example: layer.X=5, width 6, realx=3, realw=10
				// gives lx1=-2→0, lx2=8→6, so w=6.
				if(layer.Width>=0)
				{
					if(lx1<0) lx1=0;
					if(lx2>layer.Width) lx2=layer.Width;
				}
				else
				{
					// For a layer with negative width, the valid local range runs from layer.Width
					// up to 0, and the clamp uses those bounds instead.
					if(lx1<layer.Width) lx1=layer.Width;
					if(lx2>0) lx2=0;
				}
				ly1=realy-layer.Y;
				ly2=realy-layer.Y+realh;
				if(layer.Height>=0)
				{
					if(ly1<0) ly1=0;
					if(ly2>layer.Height) ly2=layer.Height;
				}
				else
				{
					if(ly1<layer.Height) ly1=layer.Height;
					if(ly2>0) ly2=0;
				}
				// A rectangle that misses the layer gives a width or height of zero or less, so
				// nothing is captured.
				int w=lx2-lx1, h=ly2-ly1;
				if(w>0 && h>0)
				{
					// Only cell layers and contours layers can be cut by rectangle; other layer
					// types leave the flag false.
					if(layer is CellPatternLayer)
					{
						CellPatternLayer pl1=(CellPatternLayer)layer;
						// The clipboard is a raster layer of the clamped size, even when the
						// source is a cell layer of a different kind.
						fPastePattern=new Pattern(w, h);
						RasterPatternLayer pl2=new RasterPatternLayer("", 0, 0, w, h);
						fPastePattern.Layers.Add(pl2);
						SortedList table2=new SortedList();
						int nr=0;
						for(int y=0; y<h; y++)
						{
							for(int x=0; x<w; x++)
							{
								// Reads the source at layer-local coordinates offset by the
								// clamped start, so clipboard cell (0,0) is the rectangle's
								// top-left corner inside the layer.
								if(pl1[x+lx1, y+ly1]>0)
								{
									int index=pl1[x+lx1, y+ly1]-1;
									if(!(table2.ContainsKey(index)))
									{
										table2.Add(index, nr);
										ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
										ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
										fPastePattern.PaletteEntries.Add(tmpcol2);
										pl2[x, y]=nr+1;
										nr++;
									}
									else
									{
										pl2[x, y]=(int)(table2[index])+1;
									}
								}
								else
								{
									pl2[x, y]=0;
								}
								// Cells are erased only when the layer allows drawing; otherwise
								// the cut acts as a copy but still sets the flag.
								if(pl1.CanDraw)
								{
									pl1[x+lx1, y+ly1]=0;
								}
							}
						}
						fCanPaste=true;
					}
					else if(layer is ContoursPatternLayer)
					{
						ContoursPatternLayer pl1=(ContoursPatternLayer)layer;
						fPastePattern=new Pattern(w, h);
						ContoursPatternLayer pl2=new ContoursPatternLayer("");
						fPastePattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						pl2.X=0;
						pl2.Y=0;
						pl2.Width=w;
						pl2.Height=h;
						SortedList table2=new SortedList();
						int nr=0;
						for(int i=0; i<pl1.EntriesCount; i++)
						{
							ContoursEntry e1=pl1.GetEntry(i);
							if(e1!=null)
							{
								ContoursEntry entry2=new ContoursEntry();
								// Shifts the entry so the rectangle's corner becomes the origin
								// before it is trimmed to the w×h box.
								entry2.X1=e1.X1-lx1; entry2.X2=e1.X2-lx1; entry2.Y1=e1.Y1-ly1; entry2.Y2=e1.Y2-ly1;
								entry2.LineHeight=e1.LineHeight;
								// A null result means the entry lies wholly outside the rectangle,
								// and it is dropped.
								entry2=ContoursEntry.TrimEntry(entry2, 0, 0, w, h);
								if(entry2!=null)
								{
									if(e1.Color>0)
									{
										int index=e1.Color-1;
										if(!(table2.ContainsKey(index)))
										{
											table2.Add(index, nr);
											ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
											ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
											fPastePattern.PaletteEntries.Add(tmpcol2);
											entry2.Color=nr+1;
											nr++;
										}
										else
										{
											entry2.Color=(int)(table2[index])+1;
										}
									}
									pl2.InsertEntry(pl2.EntriesCount, entry2);
								}
							}
						}
						// Walks backwards so that replacing entry i with several pieces does not
						// shift the indexes of entries not yet visited.
						for(int i=pl1.EntriesCount-1; i>=0; i--)
						{
							ContoursEntry e1=pl1.GetEntry(i);
							if(e1!=null)
							{
								// The returned pieces are whatever of the entry lies outside the
								// rectangle. They are inserted at i in place of the removed
								// original, and an empty list simply deletes it.
								System.Collections.Generic.List<ContoursEntry> entry2=ContoursEntry.TrimEntryOutside(e1, lx1, ly1, lx2, ly2);
								pl1.RemoveEntry(i);
								for(int e=0; e<entry2.Count; e++) pl1.InsertEntry(i, entry2[e]);
							}
						}
						// A contours cut is pasteable only if at least one entry fell inside the
						// rectangle.
						if(pl2.EntriesCount>0) {fCanPaste=true;}
					}
				}
			}
			// zdarzenie wykonywane przy wszystkich metodach
			if(OnChange!=null)
			{
				OnChange();
			}
		}

		/// <summary>
		/// skopiuj jedna warstwe
		/// usuwa warstwe
		/// </summary>
		public void CutLayer(Pattern Pattern, int Layer)
		{
			// The layer is copied before it is removed; removal happens for any valid index, even
			// when the layer type could not be copied.
			fCanPaste=PerformCopyLayer(Pattern, Layer);
			if(Pattern!=null && Layer>=0 && Layer<Pattern.Layers.Count)
			{
				Pattern.Layers.Remove(Layer);
			}
			// zdarzenie wykonywane przy wszystkich metodach
			if(OnChange!=null)
			{
				OnChange();
			}
		}

		/// <summary>
		/// funkcja kopiuj
		/// </summary>
		public void Copy(Pattern Pattern, int LayerNr, int X, int Y, int Width, int Height)
		{
			// Works like Cut, with the same normalization, clamping and color compaction, but
			// never changes the source layer.
			fCanPaste=false;
			int realx=X, realw=Width;
			if(Width<0) {realx=X+Width; realw=-Width;}
			int realy=Y, realh=Height;
			if(Height<0) {realy=Y+Height; realh=-Height;}
			if(Pattern!=null && LayerNr>=0 && LayerNr<Pattern.Layers.Count)
			{
				PatternLayer layer=Pattern.Layers[LayerNr];
				// wspolrzedne bezwzgledne w warstwie (judac po mszarze wydruku)
				int lx1=0, lx2=0, ly1=0, ly2=0;
				lx1=realx-layer.X;
				lx2=realx-layer.X+realw;
				if(layer.Width>=0)
				{
					if(lx1<0) lx1=0;
					if(lx2>layer.Width) lx2=layer.Width;
				}
				else
				{
					if(lx1<layer.Width) lx1=layer.Width;
					if(lx2>0) lx2=0;
				}
				ly1=realy-layer.Y;
				ly2=realy-layer.Y+realh;
				if(layer.Height>=0)
				{
					if(ly1<0) ly1=0;
					if(ly2>layer.Height) ly2=layer.Height;
				}
				else
				{
					if(ly1<layer.Height) ly1=layer.Height;
					if(ly2>0) ly2=0;
				}
				int w=lx2-lx1, h=ly2-ly1;
				// Zero or negative size after clamping leaves the flag false and keeps the
				// previous clipboard object.
				if(w>0 && h>0)
				{
					if(layer is CellPatternLayer)
					{
						CellPatternLayer pl1=(CellPatternLayer)layer;
						fPastePattern=new Pattern(w, h);
						RasterPatternLayer pl2=new RasterPatternLayer("", 0, 0, w, h);
						fPastePattern.Layers.Add(pl2);
						SortedList table2=new SortedList();
						int nr=0;
						for(int y=0; y<h; y++)
						{
							for(int x=0; x<w; x++)
							{
								if(pl1[x+lx1, y+ly1]>0)
								{
									int index=pl1[x+lx1, y+ly1]-1;
									if(!(table2.ContainsKey(index)))
									{
										table2.Add(index, nr);
										ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
										ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
										fPastePattern.PaletteEntries.Add(tmpcol2);
										pl2[x, y]=nr+1;
										nr++;
									}
									else
									{
										pl2[x, y]=(int)(table2[index])+1;
									}
								}
								else
								{
									pl2[x, y]=0;
								}
							}
						}
						fCanPaste=true;
					}
					else if(layer is ContoursPatternLayer)
					{
						ContoursPatternLayer pl1=(ContoursPatternLayer)layer;
						fPastePattern=new Pattern(w, h);
						ContoursPatternLayer pl2=new ContoursPatternLayer("");
						fPastePattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						pl2.X=0;
						pl2.Y=0;
						pl2.Width=w;
						pl2.Height=h;
						SortedList table2=new SortedList();
						int nr=0;
						for(int i=0; i<pl1.EntriesCount; i++)
						{
							ContoursEntry e1=pl1.GetEntry(i);
							if(e1!=null)
							{
								ContoursEntry entry2=new ContoursEntry();
								entry2.X1=e1.X1-lx1; entry2.X2=e1.X2-lx1; entry2.Y1=e1.Y1-ly1; entry2.Y2=e1.Y2-ly1;
								entry2.LineHeight=e1.LineHeight;
								entry2=ContoursEntry.TrimEntry(entry2, 0, 0, w, h);
								if(entry2!=null)
								{
									if(e1.Color>0)
									{
										int index=e1.Color-1;
										if(!(table2.ContainsKey(index)))
										{
											table2.Add(index, nr);
											ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
											ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
											fPastePattern.PaletteEntries.Add(tmpcol2);
											entry2.Color=nr+1;
											nr++;
										}
										else
										{
											entry2.Color=(int)(table2[index])+1;
										}
									}
									pl2.InsertEntry(pl2.EntriesCount, entry2);
								}
							}
						}
						if(pl2.EntriesCount>0) {fCanPaste=true;}
					}
				}
			}
			// zdarzenie wykonywane przy wszystkich metodach
			if(OnChange!=null)
			{
				OnChange();
			}
		}

		/// <summary>
		/// funkcja kopiuj polaczone warstwy
		/// </summary>
		public void CopyMerged(Pattern Pattern, int X, int Y, int Width, int Height)
		{
			fCanPaste=false;
			int realx=X, realw=Width;
			if(Width<0) {realx=X+Width; realw=-Width;}
			int realy=Y, realh=Height;
			if(Height<0) {realy=Y+Height; realh=-Height;}
			if(Pattern!=null)
			{
				// Clamps to the whole pattern rather than to one layer, since the merged view is
				// read through the pattern's own indexer.
				int lx1=realx;
				if(lx1<0) lx1=0;
				int lx2=realx+realw;
				if(lx2>Pattern.Width) lx2=Pattern.Width;
				int ly1=realy;
				if(ly1<0) ly1=0;
				int ly2=realy+realh;
				if(ly2>Pattern.Height) ly2=Pattern.Height;
				int w=lx2-lx1, h=ly2-ly1;
				if(w>0 && h>0)
				{
					fPastePattern=new Pattern(w, h);
					RasterPatternLayer pl2=new RasterPatternLayer("", 0, 0, w, h);
					fPastePattern.Layers.Add(pl2);
					SortedList table2=new SortedList();
					int nr=0;
					for(int y=0; y<h; y++)
					{
						for(int x=0; x<w; x++)
						{
							// The pattern indexer gives one merged palette value per cell; 0 means
							// nothing there.
							if(Pattern[x+lx1, y+ly1]>0)
							{
								int index=Pattern[x+lx1, y+ly1]-1;
								if(!(table2.ContainsKey(index)))
								{
									table2.Add(index, nr);
									ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
									ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
									fPastePattern.PaletteEntries.Add(tmpcol2);
									pl2[x, y]=nr+1;
									nr++;
								}
								else
								{
									pl2[x, y]=(int)(table2[index])+1;
								}
							}
							else
							{
								pl2[x, y]=0;
							}
						}
					}
					// A contours layer is added to the clipboard only when at least one active
					// contours layer exists.
					bool exists=false;
					for(int layer=0; layer<Pattern.Layers.Count && !exists; layer++)
					{
						if(Pattern.Layers[layer].Active &&
							Pattern.Layers[layer] is ContoursPatternLayer)
						{
							exists=true;
						}
					}
					if(exists)
					{
						ContoursPatternLayer pl1=new ContoursPatternLayer("");
						fPastePattern.Layers.Add(pl1);
						pl1.Active=true;
						pl1.X=0;
						pl1.Y=0;
						pl1.Width=w;
						pl1.Height=h;
						// Entries from every active contours layer are merged into one clipboard
						// layer. The color table is shared with the raster pass, so a color keeps
						// one index in both.
						for(int layer=0; layer<Pattern.Layers.Count; layer++)
						{
							if(Pattern.Layers[layer].Active &&
								Pattern.Layers[layer] is ContoursPatternLayer)
							{
								ContoursPatternLayer l=(ContoursPatternLayer)Pattern.Layers[layer];
								for(int i=0; i<l.EntriesCount; i++)
								{
									// Each entry is first trimmed to its own pattern, then shifted
									// to the rectangle's origin and trimmed to w×h; null at either
									// step drops it.
									ContoursEntry entry=l.GetEntryTrimmedToPattern(i);
									if(entry!=null)
									{
										ContoursEntry e1=new ContoursEntry();
										e1.X1=entry.X1-lx1; e1.X2=entry.X2-lx1; e1.Y1=entry.Y1-ly1; e1.Y2=entry.Y2-ly1;
										e1.LineHeight=entry.LineHeight;
										e1=ContoursEntry.TrimEntry(e1, 0, 0, w, h);
										if(e1!=null)
										{
											if(entry.Color>0)
											{
												int index=entry.Color-1;
												if(!(table2.ContainsKey(index)))
												{
													table2.Add(index, nr);
													ThreadColor tmpcol1=Pattern.PaletteEntries[index].ThreadColor;
													ThreadColor tmpcol2=new ThreadColor(tmpcol1.Name, tmpcol1.PaletteName, tmpcol1.R, tmpcol1.G, tmpcol1.B);
													fPastePattern.PaletteEntries.Add(tmpcol2);
													e1.Color=nr+1;
													nr++;
												}
												else
												{
													e1.Color=(int)(table2[index])+1;
												}
											}
											pl1.InsertEntry(pl1.EntriesCount, e1);
										}
									}
								}
							}
						}
						if(pl1.EntriesCount==0)
						{
							fPastePattern.Layers.Remove(0);
						}
					}
					// obszar jest skopiowany
					if(fPastePattern.PaletteEntries.Count>0)
					{
						fCanPaste=true;
					}
				}
			}
			// zdarzenie wykonywane przy wszystkich metodach
			if(OnChange!=null)
			{
				OnChange();
			}
		}

		/// <summary>
		/// skopiuj jedna warstwe
		/// </summary>
		public void CopyLayer(Pattern Pattern, int Layer)
		{
			// Result of the shared whole-layer copy decides the flag; the source layer is left as
			// it is.
			fCanPaste=PerformCopyLayer(Pattern, Layer);
			// zdarzenie wykonywane przy wszystkich metodach
			if(OnChange!=null)
			{
				OnChange();
			}
		}

		/// <summary>
		/// Pomocnicza funkcja szukaja koloru w palecie
		/// </summary>
		/// <param name="Color">kolor</param>
		/// <param name="Pattern">szukany wzor</param>
		/// <returns>numer wpisu na palecie</returns>
		private int GetEntryNr(Pattern Pattern, ThreadColor Color)
		{
			// Returns the 0-based palette index of a color in the target pattern, appending a copy
			// of the color when none matches.
			int nr=0;
			ThreadColor col1=Color;
			bool found=false;
			// Linear search that stops at the first entry equal in name, palette name and all
			// three RGB components. Duplicates later in the palette are never returned.
			for(int e=0; e<Pattern.PaletteEntries.Count && !found; e++)
			{
				ThreadColor col2=Pattern.PaletteEntries[e].ThreadColor;
				if(col1.Name==col2.Name && col1.PaletteName==col2.PaletteName &&
					col1.R==col2.R && col1.G==col2.G && col1.B==col2.B)
				{
					found=true;
					nr=e;
				}
			}
			if(!found)
			{
				// The appended entry is a new object, so the clipboard's color is not shared with
				// the target pattern.
				ThreadColor Color2=new ThreadColor(col1.Name, col1.PaletteName, col1.R, col1.G, col1.B);
				Pattern.PaletteEntries.Add(Color2);
				nr=Pattern.PaletteEntries.Count-1;
			}
			return nr;
		}

		/// <summary>
		/// Adds clipboard layers as new layers on top of the target and does not raise OnChange.
		/// The clipboard stays intact, so the same content can be pasted more than once.
		/// </summary>
		public void Paste(Pattern Pattern)
		{
			if(fCanPaste && fPastePattern!=null)
			{
				// Index e holds the target palette index for clipboard color e+1. Any clipboard
				// color not yet in the target palette is appended to it here.
				ArrayList palcorr=new ArrayList();
				for(int e=0; e<fPastePattern.PaletteEntries.Count; e++)
				{
					palcorr.Add(GetEntryNr(Pattern, fPastePattern.PaletteEntries[e].ThreadColor));
				}
				// Goes from the last clipboard layer to the first, so with Layers.Add the target
				// receives them in reverse order.
				for(int l=fPastePattern.Layers.Count-1; l>=0; l--)
				{
					int layerx=0, layery=0;
					// A negative width or height is turned into a positive offset, so content
					// extending left or up from its origin lands inside the pattern.
					if(fPastePattern.Layers[l].Width<0) layerx=-fPastePattern.Layers[l].Width;
					if(fPastePattern.Layers[l].Height<0) layery=-fPastePattern.Layers[l].Height;
					if(fPastePattern.Layers[l] is RasterPatternLayer)
					{
						RasterPatternLayer pl1=(RasterPatternLayer)fPastePattern.Layers[l];
						// Each pasted layer gets a unique, localized name so it does not clash
						// with existing layer names.
						RasterPatternLayer pl2=new RasterPatternLayer(LayerNames.GetUniqueLayerName(LocalizationManager.Instance.GetValue("Common", "Raster", "Raster"), Pattern), layerx, layery, pl1.Width, pl1.Height);
						Pattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						for(int y=0; y<pl2.Height; y++)
						{
							for(int x=0; x<pl2.Width; x++)
							{
								if(pl1[x, y]>0)
								{
									// Example: clipboard cell 2 reads palcorr[1]; if that holds 5,
									// the target cell becomes 6.
									pl2[x, y]=(int)(palcorr[pl1[x, y]-1])+1;
								}
								else
								{
									pl2[x, y]=0;
								}
							}
						}
					}
					else if(fPastePattern.Layers[l] is ShapePatternLayer)
					{
						ShapePatternLayer pl1=(ShapePatternLayer)fPastePattern.Layers[l];
						ShapePatternLayer pl2=new ShapePatternLayer(LayerNames.GetUniqueLayerName(LocalizationManager.Instance.GetValue("Common", "Shape", "Kształt"), Pattern));
						Pattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						pl2.BorderWidth=pl1.BorderWidth;
						pl2.Width=pl1.Width;
						pl2.Height=pl1.Height;
						pl2.X=layerx;
						pl2.Y=layery;
						pl2.ShapeType=pl1.ShapeType;
						if(pl1.Color>0)
						{
							// Shape and text colors are looked up again by GetEntryNr rather than
							// through palcorr; the colors were already added above, so no further
							// entries are appended.
							pl2.Color=GetEntryNr(Pattern, fPastePattern.PaletteEntries[pl1.Color-1].ThreadColor)+1;
						}
						else
						{
							pl2.Color=0;
						}
						if(pl1.FillColor>0)
						{
							pl2.FillColor=GetEntryNr(Pattern, fPastePattern.PaletteEntries[pl1.FillColor-1].ThreadColor)+1;
						}
						else
						{
							pl2.FillColor=0;
						}
					}
					else if(fPastePattern.Layers[l] is TextPatternLayer)
					{
						TextPatternLayer pl1=(TextPatternLayer)fPastePattern.Layers[l];
						TextPatternLayer pl2=new TextPatternLayer(LayerNames.GetUniqueLayerName(LocalizationManager.Instance.GetValue("Common", "Text", "Tekst"), Pattern), pl1.Text);
						Pattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						pl2.X=layerx;
						pl2.Y=layery;
						pl2.Font=(System.Drawing.Font)pl1.Font.Clone();
						pl2.Width=pl1.Width;
						pl2.Height=pl1.Height;
						if(pl1.Color>0)
						{
							pl2.Color=GetEntryNr(Pattern, fPastePattern.PaletteEntries[pl1.Color-1].ThreadColor)+1;
						}
						else
						{
							pl2.Color=0;
						}
					}
					else if(fPastePattern.Layers[l] is ContoursPatternLayer)
					{
						ContoursPatternLayer pl1=(ContoursPatternLayer)fPastePattern.Layers[l];
						ContoursPatternLayer pl2=new ContoursPatternLayer(LayerNames.GetUniqueLayerName(LocalizationManager.Instance.GetValue("Common", "Contours", "Kontury"), Pattern));
						Pattern.Layers.Add(pl2);
						pl2.Active=pl1.Active;
						pl2.X=layerx;
						pl2.Y=layery;
						pl2.Width=pl1.Width;
						pl2.Height=pl1.Height;
						for(int i=0; i<pl1.EntriesCount; i++)
						{
							ContoursEntry e1=pl1.GetEntry(i);
							if(e1!=null)
							{
								ContoursEntry entry2=new ContoursEntry();
								entry2.X1=e1.X1; entry2.X2=e1.X2; entry2.Y1=e1.Y1; entry2.Y2=e1.Y2;
								entry2.LineHeight=e1.LineHeight;
								// Contour colors are resolved the same way, turning the clipboard
								// index back into a 1-based index in the target palette.
								entry2.Color=GetEntryNr(Pattern, fPastePattern.PaletteEntries[e1.Color-1].ThreadColor)+1;
								pl2.InsertEntry(pl2.EntriesCount, entry2);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Czy mozna przeprowadzic pasto
		/// </summary>
		public bool CanPaste
		{
			// Read-only view of the flag; false until a copy or cut succeeds.
			get {return fCanPaste;}
		}
	}
}
