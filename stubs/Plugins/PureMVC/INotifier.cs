// Stand-in for the PureMVC framework part: INotifier, anything that can send a notification.
namespace PureMVC.Interfaces
{
    public interface INotifier
    {
        void SendNotification(string notificationName, object body = null, string type = null);
    }
}
