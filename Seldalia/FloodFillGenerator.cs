/*
 * Replaces a connected region of one color in a raster pattern layer with a new palette index,
 * changing the layer in place. FloodFill checks its arguments and reads the seed cell's value as
 * the target. It then drains a first-in-first-out queue of points. Each dequeued point that still
 * holds the target is painted, and its upper and lower neighbours are queued. Two horizontal scans
 * then paint the runs to its left and right, queueing the cells above and below every painted
 * cell. Connectivity is four-way, and layers with a negative width or height are addressed with
 * negative coordinates.
 */
using System;
using System.Collections;
using System.Drawing;
using IxroVio;
using IxroVio.Patterns;

namespace Seldalia
{
    /// <summary>
    /// Provides flood filling of raster pattern layers.
    /// </summary>
    class FloodFillGenerator
    {
        /// <summary>
        /// Fills the connected area of equal color around the given cell of a raster layer with the given color index.
        /// </summary>
        public static void FloodFill(Pattern Pattern, int LayerIndex, int ColorIndex, int X, int Y)
        {
            // Holds pending seed points as boxed Point values; a cell can be queued more than
            // once, because it is added before it is painted.
            ArrayList queue = new ArrayList();

            queue.Clear();

            // ColorIndex may range from 0 through PaletteEntries.Count inclusive; any argument
            // outside these checks makes the call return silently without changing anything.
            if ((Pattern != null) && (ColorIndex >= 0) && (ColorIndex <= Pattern.PaletteEntries.Count))
            {
                if ((LayerIndex >= 0) && (LayerIndex < Pattern.Layers.Count))
                {
                    PatternLayer iLayer = Pattern.Layers[LayerIndex];
                    // Only raster layers are filled; layers of any other kind are left untouched.
                    if (iLayer is RasterPatternLayer)
                    {
                        RasterPatternLayer iRasterLayer = (RasterPatternLayer)iLayer;

                        // For a non-negative width, X must lie in [0, Width); for a negative
                        // width, it must lie in [Width, 0), so a width of -4 accepts X from -4 to
                        // -1. The same test is repeated for every neighbour below, so every index
                        // stays inside the layer.
                        if (((iRasterLayer.Width >= 0) && (X >= 0) && (X < iRasterLayer.Width)) || ((iRasterLayer.Width < 0) && (X < 0) && (X >= iRasterLayer.Width)))
                        {
                            // Y is tested against the height in the same way as X against the
                            // width.
                            if (((iRasterLayer.Height >= 0) && (Y >= 0) && (Y < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (Y < 0) && (Y >= iRasterLayer.Height)))
                            {
                                // The seed's current value defines the region: only cells holding
                                // exactly this index are painted.
                                int targetColorIndex = iRasterLayer[X, Y];
                                // Filling with the index the region already holds is skipped,
                                // because painted cells would still match the target and would
                                // keep being requeued without end.
                                if (targetColorIndex != ColorIndex)
                                {
                                    // Place the initial point in the queue

                                    Point workPoint = new Point(X, Y);
                                    queue.Add(workPoint);

                                    // Loop until the queue is empty
                                    while (queue.Count > 0)
                                    {
                                        // Get the current seed point and remove it from the queue
                                        workPoint = (Point)queue[0];
                                        // Taking from the front makes the queue
                                        // first-in-first-out, so the fill grows outward from the
                                        // seed.
                                        queue.RemoveAt(0);

                                        int iPosX = workPoint.X;
                                        int iPosY = workPoint.Y;

                                        // Check to see if this point has already been filled
                                        if (iRasterLayer[iPosX, iPosY] == targetColorIndex)
                                        {
                                            // Painting also marks the cell as visited, because it
                                            // no longer equals the target. The loop ends because
                                            // every paint removes one target cell, and after the
                                            // seed, points are only queued alongside a paint.
                                            iRasterLayer[iPosX, iPosY] = ColorIndex;

                                            // Check if we need to update vertically
                                            if (((iRasterLayer.Height >= 0) && (iPosY - 1 >= 0) && (iPosY - 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY - 1 < 0) && (iPosY - 1 >= iRasterLayer.Height)))
                                            {
                                                // Update vertically
                                                if (iRasterLayer[iPosX, iPosY - 1] == targetColorIndex)
                                                {
                                                    // Cells above and below are queued rather than
                                                    // painted now; when dequeued, each one is painted
                                                    // and starts its own horizontal scans.
                                                    workPoint = new Point(iPosX, iPosY - 1);
                                                    queue.Add(workPoint);
                                                }
                                            }
                                            // Check if we need to update vertically
                                            if (((iRasterLayer.Height >= 0) && (iPosY + 1 >= 0) && (iPosY + 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY + 1 < 0) && (iPosY + 1 >= iRasterLayer.Height)))
                                            {
                                                // Update vertically
                                                if (iRasterLayer[iPosX, iPosY + 1] == targetColorIndex)
                                                {
                                                    workPoint = new Point(iPosX, iPosY + 1);
                                                    queue.Add(workPoint);
                                                }
                                            }


                                            // The left scan walks one cell at a time away from the
                                            // current point, stopping at the layer edge or at the
                                            // first cell that does not hold the target.
                                            bool iKeepChecking = true;
                                            int iStep = 1;

                                            while (iKeepChecking)
                                            {
                                                // Check if we need to update horizontally left
                                                if (((iRasterLayer.Width >= 0) && (iPosX - iStep >= 0) && (iPosX - iStep < iRasterLayer.Width)) || ((iRasterLayer.Width < 0) && (iPosX - iStep < 0) && (iPosX - iStep >= iRasterLayer.Width)))
                                                {
                                                    // Update horizontally
                                                    if (iRasterLayer[iPosX - iStep, iPosY] == targetColorIndex)
                                                    {
                                                        // Cells in the run are painted at once instead of
                                                        // being queued. Each one queues its own upper and
                                                        // lower neighbours, so parts of the region that
                                                        // branch above or below the run are still reached.
                                                        iRasterLayer[iPosX - iStep, iPosY] = ColorIndex;

                                                        // Check if we need to update vertically
                                                        if (((iRasterLayer.Height >= 0) && (iPosY - 1 >= 0) && (iPosY - 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY - 1 < 0) && (iPosY - 1 >= iRasterLayer.Height)))
                                                        {
                                                            // Update vertically
                                                            if (iRasterLayer[iPosX - iStep, iPosY - 1] == targetColorIndex)
                                                            {
                                                                // A queued point may already be painted by another
                                                                // scan before it is dequeued; the target check after
                                                                // dequeuing then skips it.
                                                                workPoint = new Point(iPosX - iStep, iPosY - 1);
                                                                queue.Add(workPoint);
                                                            }
                                                        }
                                                        // Check if we need to update vertically
                                                        if (((iRasterLayer.Height >= 0) && (iPosY + 1 >= 0) && (iPosY + 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY + 1 < 0) && (iPosY + 1 >= iRasterLayer.Height)))
                                                        {
                                                            // Update vertically
                                                            if (iRasterLayer[iPosX - iStep, iPosY + 1] == targetColorIndex)
                                                            {
                                                                workPoint = new Point(iPosX - iStep, iPosY + 1);
                                                                queue.Add(workPoint);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A non-target cell ends the run, even if target
                                                        // cells lie beyond it; those are reached only
                                                        // through some other connected path.
                                                        iKeepChecking = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // Stepping past the layer edge also ends the scan.
                                                    iKeepChecking = false;
                                                }

                                                // Increment the step

                                                ++iStep;
                                            }

                                            // Both values are reset for the right scan, which
                                            // mirrors the left one and starts again from the same
                                            // point.
                                            iKeepChecking = true;
                                            iStep = 1;

                                            while (iKeepChecking)
                                            {
                                                //Check if we need to update horizontally right
                                                if (((iRasterLayer.Width >= 0) && (iPosX + iStep >= 0) && (iPosX + iStep < iRasterLayer.Width)) || ((iRasterLayer.Width < 0) && (iPosX + iStep < 0) && (iPosX + iStep >= iRasterLayer.Width)))
                                                {
                                                    // Update horizontally
                                                    if (iRasterLayer[iPosX + iStep, iPosY] == targetColorIndex)
                                                    {
                                                        // For example, take a 3 by 1 layer that holds the
                                                        // target everywhere, with the seed at (1,0). The
                                                        // point is painted and has no vertical neighbours.
                                                        // The left scan paints (0,0) and stops at X = -1.
                                                        // This scan paints (2,0) and stops at X = 3, leaving
                                                        // the queue empty.
                                                        iRasterLayer[iPosX + iStep, iPosY] = ColorIndex;

                                                        // Check if we need to update vertically
                                                        if (((iRasterLayer.Height >= 0) && (iPosY - 1 >= 0) && (iPosY - 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY - 1 < 0) && (iPosY - 1 >= iRasterLayer.Height)))
                                                        {
                                                            // Update vertically
                                                            if (iRasterLayer[iPosX + iStep, iPosY - 1] == targetColorIndex)
                                                            {
                                                                // Only neighbours that still hold the target are
                                                                // queued, which keeps the queue from filling with
                                                                // cells outside the region.
                                                                workPoint = new Point(iPosX + iStep, iPosY - 1);
                                                                queue.Add(workPoint);
                                                            }
                                                        }
                                                        // Check if we need to update vertically
                                                        if (((iRasterLayer.Height >= 0) && (iPosY + 1 >= 0) && (iPosY + 1 < iRasterLayer.Height)) || ((iRasterLayer.Height < 0) && (iPosY + 1 < 0) && (iPosY + 1 >= iRasterLayer.Height)))
                                                        {
                                                            // Update vertically
                                                            if (iRasterLayer[iPosX + iStep, iPosY + 1] == targetColorIndex)
                                                            {
                                                                workPoint = new Point(iPosX + iStep, iPosY + 1);
                                                                queue.Add(workPoint);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Like the left scan, this run stops at the first
                                                        // cell that does not match, without looking further
                                                        // along the row.
                                                        iKeepChecking = false;
                                                    }
                                                }
                                                else
                                                {
                                                    iKeepChecking = false;
                                                }

                                                // The step grows after every pass, including the one
                                                // that stops the scan; its value is not read once
                                                // the loop ends.
                                                ++iStep;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
