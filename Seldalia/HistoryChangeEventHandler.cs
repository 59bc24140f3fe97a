namespace Seldalia
{
	/// <summary>
	/// History change event handler.
	/// </summary>
	internal delegate void HistoryChangeEventHandler();
}
