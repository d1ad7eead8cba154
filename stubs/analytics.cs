// Stand-in for the analytics service: each event is logged.
using System;

public static class analytics
{
	public static void trackEvent(string name, float value, string detail) => Console.WriteLine($"[analytics] {name} {value} {detail}".TrimEnd());
}
