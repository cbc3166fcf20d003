/*
 * Defines the request data for a game-base load protocol and a protocol handler whose Request only
 * writes a fixed debug line and whose Response does nothing.
 */
using UnityEngine;
namespace jalvoLia.Protocol
{
    public class GameBaseLoadVO
    {
        //协议名称
        public string proptocolName;
        public string keyName;
        //是否处于新手引导
        public bool isTutorial;
        //新手引导阶段
        public string tutorialState;
    }

    public class GameBaseLoadProtocol : IProtocol<GameBaseLoadVO>
    {
        public GameBaseLoadProtocol()
        {
        }

        public void Request(GameBaseLoadVO param)
        {
            Debug.Log("@@@@");
        }

        public void Response()
        {
        }
    }
}
