// Stands in for Tencent MTA analytics' MtaService: keeps the custom events it is given.
using System.Collections.Generic;

public static class MtaService
{
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void TrackCustomKVEvent(string eventId, Dictionary<string, string> properties)
	{
		Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventId, properties == null ? null : new Dictionary<string, string>(properties)));
	}
}
