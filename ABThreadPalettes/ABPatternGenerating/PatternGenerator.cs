using IxroVio.Threads;

using CyneRa;
using System.Drawing.Imaging;

using System.Drawing;
using IxroVio.Patterns;
using IxroVio;


namespace ABPatternGenerating
{
    /// <summary>
    /// Generates cross stitch pattern from given picture using predefined methods, pattern properties
    /// and source of threads.
    /// </summary>
    public partial class PatternGenerator
    {
        public PatternGenerator()
        {
        }

        /// <summary>
        /// Overload that measures the size in stitches; the 0.0 is passed as the parameter that
        /// follows the size unit.
        /// </summary>
        public static Pattern Generate(Bitmap Picture, byte AlphaThreshold, ThreadColorCollection Colors, int Width, int Height, int ColorCount, ABDitheringMode DitheringMode, ABColorReductionMode ColorReductionMode, ProgressHandler ProgressHandler)
        {
            return Generate(Picture, AlphaThreshold, Colors, Width, Height, ColorCount, DitheringMode, ColorReductionMode, ABPatternSizeUnit.Stitch, 0.0, ProgressHandler);
        }
    }
}
