// Stand-in for the PureMVC framework part: SimpleCommand. The facade makes a new instance for
// each notification mapped to the command and calls Execute once.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
