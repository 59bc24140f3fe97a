namespace ABStandardGraphicFilters
{
    /// <summary>
    /// Położenie składowych koloru w pikselu 32bpp ARGB (w pamięci kolejno B, G, R, A).
    /// </summary>
    internal static class RGBComponentIndexes
    {
        public const int BIndex = 0;
        public const int GIndex = 1;
        public const int RIndex = 2;
    }
}
