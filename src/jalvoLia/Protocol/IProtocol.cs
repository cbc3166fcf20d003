/*
 * Request takes the type parameter T, while Response has neither arguments nor a return value.
 */
namespace jalvoLia.Protocol
{
	/// <summary>
	/// 协议接口，负责请求的发送和响应的处理
	/// </summary>
	public interface IProtocol<T>
	{
		void Request(T param);

		void Response();
	}
}
