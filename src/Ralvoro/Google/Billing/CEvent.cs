namespace Ralvoro.Google.Billing
{
	/// <summary>
	/// Event data that a DataEventHandlerFunction receives.
	/// </summary>
	public class CEvent
	{
	}
}
