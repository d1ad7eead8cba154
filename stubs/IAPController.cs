// Stand-in for the billing service (in-app purchase). It answers unpaid: onDone is never called and
// no server price arrives.
using System;

public static class IAPController
{
	public static bool serverPriceSet;
	public static string serverPrice;
	public static void setup() => Console.WriteLine("[billing] set up");
	public static void purchasePremium(Action onDone) => Console.WriteLine("[billing] purchase asked: not paid");
}
