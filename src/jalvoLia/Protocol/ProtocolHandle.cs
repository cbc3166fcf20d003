/*
 * Registry of protocol handlers keyed by a uint: Register creates one handler instance per key,
 * and Request finds the key and forwards the typed parameter. Handlers are stored as object, so
 * Request recovers the type with an as-cast to IProtocol<T>; a type mismatch logs an error and an
 * unknown key does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia.Protocol
{
    public class ProtocolParam
    {
        public object param;
    }

    public class ProtocolHandle : Singleton<ProtocolHandle>
    {
		ArrayList aaa = new ArrayList();
        /// <summary>
        /// 存储的协议
        /// </summary>
        Dictionary<uint, object> _dic = new Dictionary<uint, object>();

        /// <summary>
        /// 协议注册
        /// </summary>
        public void Register<T, K>(uint key) where T : IProtocol<K>, new()
        {
            // Registering a key twice keeps the first handler and silently ignores the new type.
            if (!_dic.ContainsKey(key))
            {
                _dic.Add(key, new T());
            }
        }

        /// <summary>
        /// 请求协议
        /// </summary>
        public void Request<T>(uint key, T param)
        {
            if (_dic.ContainsKey(key))
            {
                var protocol = _dic[key] as IProtocol<T>;
                if (protocol != null)
                {
                    protocol.Request(param);
                }
                else
                {
                    Debug.LogError(string.Format("Key:{0} does not match T:{1}", key, param.GetType()));
                }
            }
        }
    }
}
