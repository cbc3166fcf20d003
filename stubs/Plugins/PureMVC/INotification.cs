// Stand-in for the PureMVC framework part: INotification, the message that a facade carries to
// commands and mediators.
namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }

        object Body { get; set; }
    }
}
