// Stand-in for the PureMVC framework part: Facade, the singleton that keeps the command map, the
// mediator map and the observer lists, and delivers each notification to its observers: a new
// instance of the command mapped to the name, and every registered mediator listing the name
// among its interests, in the order they were registered.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade : IFacade
    {
        protected static volatile IFacade m_instance;

        protected static readonly object m_staticSyncRoot = new object();

        // One observer: a mediator to call, or (without one) the command mapped to the name.
        private class Observer
        {
            public IMediator Mediator;
        }

        private readonly object m_syncRoot = new object();
        private readonly Dictionary<string, List<Observer>> m_observerMap = new Dictionary<string, List<Observer>>();
        private readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
        private readonly Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();

        static Facade()
        {
        }

        protected Facade()
        {
            InitializeFacade();
        }

        public static IFacade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_staticSyncRoot)
                    {
                        if (m_instance == null) m_instance = new Facade();
                    }
                }
                return m_instance;
            }
        }

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeModel()
        {
        }

        protected virtual void InitializeController()
        {
        }

        protected virtual void InitializeView()
        {
        }

        /// <summary>
        /// Maps a notification name to a command type; registering the same name again replaces the
        /// type without adding a second observer.
        /// </summary>
        public virtual void RegisterCommand(string notificationName, Type commandType)
        {
            lock (m_syncRoot)
            {
                if (!m_commandMap.ContainsKey(notificationName))
                {
                    AddObserver(notificationName, new Observer());
                }
                m_commandMap[notificationName] = commandType;
            }
        }

        /// <summary>
        /// A mediator whose name is already registered is ignored. Otherwise its interests are
        /// observed and then its OnRegister runs.
        /// </summary>
        public virtual void RegisterMediator(IMediator mediator)
        {
            lock (m_syncRoot)
            {
                if (m_mediatorMap.ContainsKey(mediator.MediatorName)) return;
                m_mediatorMap[mediator.MediatorName] = mediator;
                IList<string> interests = mediator.ListNotificationInterests();
                if (interests != null)
                {
                    foreach (string name in interests)
                    {
                        AddObserver(name, new Observer { Mediator = mediator });
                    }
                }
            }
            mediator.OnRegister();
        }

        /// <summary>
        /// Stops the named mediator's observers, calls its OnRemove and returns it; an unknown name
        /// returns null.
        /// </summary>
        public virtual IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator;
            lock (m_syncRoot)
            {
                if (!m_mediatorMap.TryGetValue(mediatorName, out mediator)) return null;
                m_mediatorMap.Remove(mediatorName);
                IList<string> interests = mediator.ListNotificationInterests();
                if (interests != null)
                {
                    foreach (string name in interests)
                    {
                        List<Observer> observers;
                        if (!m_observerMap.TryGetValue(name, out observers)) continue;
                        observers.RemoveAll(o => o.Mediator == mediator);
                        if (observers.Count == 0) m_observerMap.Remove(name);
                    }
                }
            }
            mediator.OnRemove();
            return mediator;
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        /// <summary>
        /// Delivers to a copy of the observer list, so a handler that registers or removes a
        /// mediator changes who hears the next notification, not this one.
        /// </summary>
        private void NotifyObservers(INotification notification)
        {
            Observer[] observers;
            lock (m_syncRoot)
            {
                List<Observer> list;
                if (!m_observerMap.TryGetValue(notification.Name, out list)) return;
                observers = list.ToArray();
            }
            foreach (Observer observer in observers)
            {
                if (observer.Mediator != null)
                {
                    observer.Mediator.HandleNotification(notification);
                }
                else
                {
                    Type commandType;
                    lock (m_syncRoot)
                    {
                        if (!m_commandMap.TryGetValue(notification.Name, out commandType)) continue;
                    }
                    ICommand command = (ICommand)Activator.CreateInstance(commandType);
                    command.Execute(notification);
                }
            }
        }

        private void AddObserver(string notificationName, Observer observer)
        {
            List<Observer> observers;
            if (!m_observerMap.TryGetValue(notificationName, out observers))
            {
                observers = new List<Observer>();
                m_observerMap[notificationName] = observers;
            }
            observers.Add(observer);
        }
    }
}
