// Stand-in for the PureMVC framework part: Notifier, the base of mediators and commands; it
// sends notifications through the application's facade.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notifier : INotifier
    {
        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.Instance.SendNotification(notificationName, body, type);
        }
    }
}
