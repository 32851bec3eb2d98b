// Stand-in for Ultimate Mobile's UM_NotificationController: schedules and shows no local notifications.
public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
	public void ScheduleLocalNotification(string title, string message, int seconds)
	{
	}

	public void CancelAllLocalNotifications()
	{
	}
}
