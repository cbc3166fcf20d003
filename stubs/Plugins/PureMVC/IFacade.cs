// Stand-in for the PureMVC framework part: IFacade, the single entry point through which the
// game registers and removes mediators and sends notifications.
namespace PureMVC.Interfaces
{
    public interface IFacade : INotifier
    {
        void RegisterMediator(IMediator mediator);

        IMediator RemoveMediator(string mediatorName);
    }
}
