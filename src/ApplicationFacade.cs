/*
 * Provides the PureMVC facade as a lazily created singleton and binds seven game-flow
 * notifications to GameCommand. Instance uses double-checked locking on the base sync root, so
 * concurrent first calls still build one facade. InitializeController maps every listed name to
 * the same command type, so sending any of them runs GameCommand.Execute, which tells them apart
 * by name.
 */
using UnityEngine;
using PureMVC.Interfaces;
using jalvoLia;

public class ApplicationFacade : PureMVC.Patterns.Facade
{
    protected ApplicationFacade(){}
    static ApplicationFacade(){}
    public static new IFacade Instance{
        get{
            if( m_instance == null ){
                lock( m_staticSyncRoot ){
                    // The second null check inside the lock stops a thread that waited on the lock
                    // from replacing an instance another thread just created.
                    if( m_instance == null ) m_instance = new ApplicationFacade();
                    }
            }
            return m_instance;
        }
        }
    protected override void InitializeFacade()
        {
        base.InitializeFacade();
        }
    protected override void InitializeModel()
        {
        base.InitializeModel();
        }
    protected override void InitializeController()
        {
        base.InitializeController();
        RegisterCommand(GameConstant.GAME_MAIN , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_START , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_PASS , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_FAIL , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_CONTINUE , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_RESULT , typeof(jalvoLia.GameCommand));
        RegisterCommand(GameConstant.GAME_AD_UPGRADE , typeof(jalvoLia.GameCommand));
        }
    }
