// Stand-in for Ultimate Mobile's UM_NotificationController: keeps the scheduled local notifications, shows none.
using System.Collections.Generic;

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
	public struct Notification
	{
		public string title;
		public string message;
		public int seconds;
	}

	public List<Notification> m_Scheduled = new List<Notification>();

	public void ScheduleLocalNotification(string title, string message, int seconds)
	{
		m_Scheduled.Add(new Notification { title = title, message = message, seconds = seconds });
	}

	public void CancelAllLocalNotifications()
	{
		m_Scheduled.Clear();
	}
}
