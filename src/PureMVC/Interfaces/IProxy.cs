/*
 * Contract for a named holder of one untyped data object.
 */
namespace PureMVC.Interfaces
{
    public interface IProxy
    {
        string ProxyName { get; }

        object Data { get; set; }

        void OnRegister();

        void OnRemove();
    }
}
