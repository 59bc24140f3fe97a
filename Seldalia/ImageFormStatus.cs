namespace Seldalia
{
    /// <summary>
    /// Image form status.
    /// </summary>
	internal enum ImageFormStatus
	{
        /// <summary>
        /// Ready.
        /// </summary>
		Ready,

        /// <summary>
        /// Processing.
        /// </summary>
		Processing
	}
}
