/*
 * Creates and tracks the single leader Player. LeaderSpawn builds a PlayerVO named after the
 * current skin's resource path, and Spawn either instantiates that prefab from Resources or
 * reactivates the instance cached under the same path. ChangeBall and LeaderSetVip drop the cache
 * entry, destroy the current leader and spawn again, so a skin change always produces a new
 * object. The other methods pass pause, continue, hurt, die and reset calls to the leader.
 * SetBallResPath has to pick a path before the first spawn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace jalvoLia
{
    public class PlayerManager : Singleton<PlayerManager>
    {
        
        private PlayerManager()
        {
            _spawnedRoles = new Dictionary<string, RoleBase>();
        }

        private Dictionary<string, RoleBase> _spawnedRoles;
        private Player _leader;
        private string _ballResPath;
        private string[] _ballResPaths  = new string[]{"GameObject/NewBall/ball_dragon01",
            "GameObject/NewBall/ball_dragon02",
            "GameObject/NewBall/ball_Gold",
            "GameObject/NewBall/ball_football",
            "GameObject/NewBall/ball_spirit",
            "GameObject/NewBall/ball_dragon03",
            "GameObject/NewBall/ball_lava",
            "GameObject/NewBall/ball_dragon04",
            "GameObject/NewBall/ball_electric_sound",
            "GameObject/NewBall/ball_dragon05",
            "GameObject/NewBall/ball_volleyball",
            "GameObject/NewBall/ball_dragon06",
            "GameObject/NewBall/ball_tennis",
            "GameObject/NewBall/ball_electrical",
            "GameObject/NewBall/ball_Ice"}; //皮肤列表

        public void SetBallResPath(int index)
        {
            
            // The index must be in the range 0 to 14 for the 15 skin paths; any other value throws
            // IndexOutOfRangeException.
            _ballResPath = _ballResPaths[index];
        }
        
        public void ChangeBall(int index)
        {
            // The cache entry has to be removed under the old path before SetBallResPath replaces
            // it. DestroyImmediate removes the object at once, unlike Destroy in LeaderSetVip.
            _spawnedRoles.Remove(_ballResPath);
            SetBallResPath(index);
            UnityEngine.Object.DestroyImmediate(_leader.gameObject);
            _leader = null;
            LeaderSpawn();
        }


        public Player LeaderSpawn()
        {
            PlayerVO pvo = CreatePlayerVO();

            Transform parent = Singleton<UIViewManager>.Instance.GetLayerTran(UIViewManager.LAYER3D_GAME);
            _leader = Spawn(pvo, parent) as Player;
            // Init runs on every spawn, including a reused instance, and places the leader under
            // the LAYER3D_GAME layer with its local transform reset.
            _leader.Init(pvo, parent);

            return _leader;
        }


        public void LeaderScale()
        {
            _leader.ZoomOut();
        }

        public void LeaderSetVip()
        {
            // The cache entry is removed, as in ChangeBall, because the object is only queued for
            // Destroy and Spawn would otherwise return the instance being destroyed.
            _spawnedRoles.Remove(_ballResPath);
            UnityEngine.Object.Destroy(_leader.gameObject);
            LeaderSpawn();
        }

        public void LeaderRest()
        {
            var pvo = CreatePlayerVO();

            // With protect false and isShoot true, neither branch in ContinueLeader runs, so this
            // only re-enables the leader.
            ContinueLeader(false, true);
        }

        public void LeaderDie()
        {
            _leader.Die();
        }

        public void LeaderHurt()
        {
            _leader.Hurt();
        }

        public Transform GetLeader()
        {
            return _leader.tran;
        }

        public Player GetLeaderObj()
        {
            return _leader;
        }

        public void PauseLeader(bool isMove = false, bool isUnActiveCollider = false)
        {
            // Disabling the Player component stops its Update from reading input. The collider is
            // switched off only when asked.
            _leader.enabled = isMove;
            _leader.StopFade();
            if (isUnActiveCollider)
                _leader.SetSphereColliderEnable(false);
        }

        public void ContinueLeader(bool protect = true, bool isShoot = true)
        {
            // Protect takes priority over the other flag. The touch state is cleared only when
            // protect is false and isShoot is false.
            bool isMove = _leader.enabled;
            if (!isMove)
                _leader.enabled = true;
            if (protect)
                _leader.Protect();
            else if (!isShoot)
                _leader.SetTouchState(false);
        }

        public bool IsLeaderTouch()
        {
            return _leader.isTouch;
        }


        private RoleBase Spawn(PlayerVO vo, Transform parent)
        {
            RoleBase target = null;
            // Instances are cached by resource path, so there is at most one per skin, and a
            // cached one is switched back on instead of being created again.
            if (!_spawnedRoles.ContainsKey(vo.name))
            {
                target = UnityEngine.Object.Instantiate(Resources.Load<RoleBase>(vo.name));
                _spawnedRoles.Add(vo.name, target);
            }
            else
            {
                target = _spawnedRoles[vo.name];
                target.gameObject.SetActive(true);
            }
            return target;
        }

        public void Reset(bool isTouch)
        {
            _leader.Reset(isTouch);
        }
        
        
        
        private PlayerVO CreatePlayerVO()
        {
            return CreatePlayerVO(_ballResPath);
        }
        
        private PlayerVO CreatePlayerVO(string resPath)
        {
            return new PlayerVO { name = resPath };
        }
    }
}
