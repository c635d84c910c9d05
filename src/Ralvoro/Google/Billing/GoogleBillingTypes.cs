/*
 * Defines the two handler delegates used by the billing dispatcher, plus enums for purchase states
 * and Android dialog results.
 */
namespace Ralvoro.Google.Billing
{
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();

	public enum GooglePurchaseState {
		PURCHASED = 0,
		CANCELED = 1,
		REFUNDED = 2,
	}
	
	public enum AndroidDialogResult {
		YES = 0,
		NO = 1,
		RATED = 2,
		REMIND = 3,
		DECLINED = 4,
		CLOSED = 5,
	}
}
