// Stand-in for the analytics service: an event is written as a line.
public static class AFWrapper
{
	public static void TrackEvent(string eventName, string value) => System.Console.WriteLine("track " + eventName + " " + value);
}
