// Stand-in for the PureMVC framework part: Notification, a name with an optional body and type.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        private readonly string m_name;

        public Notification(string name, object body = null, string type = null)
        {
            m_name = name;
            Body = body;
            Type = type;
        }

        public string Name
        {
            get { return m_name; }
        }

        public object Body { get; set; }

        public string Type { get; set; }

        public override string ToString()
        {
            return "Notification Name: " + Name
                + "\nBody:" + (Body == null ? "null" : Body.ToString())
                + "\nType:" + (Type == null ? "null" : Type);
        }
    }
}
