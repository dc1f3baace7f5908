// Stands in for the store's payment side: whether a purchase gets paid (never on its own; only tests switch it on).
namespace StandIns
{
	public static class Billing
	{
		// Tests only: true makes every purchase the billing stand-ins receive come back paid. Runs leave it false (unpaid).
		public static bool Paid;
	}
}
