/*
 * On Awake, chooses a player implementation for the platform: Android, then iPhone, then editor
 * play mode. It passes that choice to SetUnityPlayerImplementation and then adds a
 * ComponentFactoryStarterBehaviour, whose own Awake installs the behaviour component factory.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This component provides access to the QCAR configuration.
    /// </summary>
    public class QCARBehaviour : QCARAbstractBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS

        protected void Awake()
        {
            // NullUnityPlayer stays in use when none of the platform checks below match.
            IUnityPlayer unityPlayer = new NullUnityPlayer();
    
            if (Application.platform == RuntimePlatform.Android)
                unityPlayer = new AndroidUnityPlayer();
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                unityPlayer = new IOSUnityPlayer();
            else if (QCARRuntimeUtilities.IsPlayMode())
                unityPlayer = new PlayModeUnityPlayer();

            SetUnityPlayerImplementation(unityPlayer);
            
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
        }
        #endregion //UNITY_MONOBEHAVIOUR_METHODS
    }
}
