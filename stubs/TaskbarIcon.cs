/*
 * Stand-in for Hardcodet.Wpf.TaskbarNotification.TaskbarIcon, whose package is not served here.
 * It hands everything on to H.NotifyIcon.Wpf's TaskbarIcon.
 */
namespace Hardcodet.Wpf.TaskbarNotification
{
    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
    }
}
