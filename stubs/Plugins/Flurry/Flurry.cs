// Stand-in for the Flurry analytics plug-in (not the service): keeps the session and the logged events.
using System.Collections.Generic;

namespace Analytics
{
	public interface IAnalytics
	{
		EventRecordStatus LogEvent(string eventName);
		EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters);
		EventRecordStatus BeginLogEvent(string eventName);
		void EndLogEvent(string eventName);
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public string IosApiKey;
		public string AndroidApiKey;
		public LogLevel Level;
		public readonly List<(string Name, Dictionary<string, string> Parameters)> Events = new();
		public readonly List<string> TimedEvents = new();

		public void SetLogLevel(LogLevel level)
		{
			Level = level;
		}

		public void StartSession(string iOSApiKey, string androidApiKey)
		{
			IosApiKey = iOSApiKey;
			AndroidApiKey = androidApiKey;
		}

		public EventRecordStatus LogEvent(string eventName)
		{
			return LogEvent(eventName, null);
		}

		public EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Events.Add((eventName, parameters));
			// Every event is only kept in Events and reported as Recorded; the real plug-in passes
			// it to the Flurry SDK.
			return EventRecordStatus.Recorded;
		}

		public EventRecordStatus BeginLogEvent(string eventName)
		{
			TimedEvents.Add(eventName);
			return LogEvent(eventName);
		}

		public void EndLogEvent(string eventName)
		{
			TimedEvents.Remove(eventName);
		}
	}
}
