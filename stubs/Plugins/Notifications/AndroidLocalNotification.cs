// Stand-in for the Android local-notification plug-in: keeps the scheduled notifications.
using System.Collections.Generic;

public static class AndroidLocalNotification
{
	public static readonly List<(int Id, long Delay, string Title, string Message)> Scheduled = new();

	public static void SendNotification(int id, long delay, string title, string message)
	{
		CancelNotification(id);
		Scheduled.Add((id, delay, title, message));
	}

	public static void CancelNotification(int id)
	{
		Scheduled.RemoveAll(n => n.Id == id);
	}
}
