namespace Seldalia
{
    /// <summary>
    /// Pattern form status.
    /// </summary>
	internal enum PatternFormStatus
	{
        /// <summary>
        /// Ready.
        /// </summary>
        Ready,

        /// <summary>
        /// Generating.
        /// </summary>
        Generating
    }
}
