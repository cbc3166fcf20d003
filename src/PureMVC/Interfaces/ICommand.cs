/*
 * Contract for commands that run on one INotification.
 */
namespace PureMVC.Interfaces
{
    public interface ICommand
    {
        void Execute(INotification notification);
    }
}
