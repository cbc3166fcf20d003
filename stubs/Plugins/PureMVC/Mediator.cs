// Stand-in for the PureMVC framework part: Mediator, which holds a view component under a name
// and handles the notifications it lists as interests while registered with the facade.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Mediator : Notifier, IMediator
    {
        private readonly string m_mediatorName;

        public Mediator(string mediatorName, object viewComponent = null)
        {
            m_mediatorName = mediatorName;
            ViewComponent = viewComponent;
        }

        public string MediatorName
        {
            get { return m_mediatorName; }
        }

        public object ViewComponent { get; set; }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
