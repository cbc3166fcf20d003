// Stand-in for the PureMVC framework part: IMediator, the link between a view component and
// the notifications it reacts to.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface IMediator
    {
        string MediatorName { get; }

        IList<string> ListNotificationInterests();

        void HandleNotification(INotification notification);

        void OnRegister();

        void OnRemove();
    }
}
