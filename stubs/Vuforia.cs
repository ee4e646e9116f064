// Stand-in for the Vuforia AR SDK's runtime (namespace Vuforia), not the real thing: no camera and
// no tracking. The host reports each target's status through TrackableBehaviour.OnTrackerUpdate, and
// the behaviours that src/Vuforia derives from carry only what those scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged (TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		private readonly List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();
		private Status _status = Status.NOT_FOUND;

		public string TrackableName { get; set; }

		public void RegisterTrackableEventHandler (ITrackableEventHandler handler)
		{
			_handlers.Add(handler);
		}

		/// <summary>
		/// For the host, in the camera's place: hands the new status and the previous one to every
		/// registered handler.
		/// </summary>
		public void OnTrackerUpdate (Status newStatus)
		{
			Status previousStatus = _status;
			_status = newStatus;
			foreach (ITrackableEventHandler handler in _handlers.ToList())
				handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
	public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
	public abstract class PropAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}

	public abstract class QCARAbstractBehaviour : MonoBehaviour
	{
		public void SetUnityPlayerImplementation (IUnityPlayer implementation)
		{
			Debug.Log("QCAR: Unity player is " + implementation.GetType().Name);
		}
	}

	public interface IUnityPlayer { }
	public class NullUnityPlayer : IUnityPlayer { }
	public class AndroidUnityPlayer : IUnityPlayer { }
	public class IOSUnityPlayer : IUnityPlayer { }
	public class PlayModeUnityPlayer : IUnityPlayer { }

	public static class QCARRuntimeUtilities
	{
		public static bool IsQCAREnabled ()
		{
			return true;
		}

		/// <summary>
		/// False: the stand-in runs as a player, never in the editor.
		/// </summary>
		public static bool IsPlayMode ()
		{
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute { }

	public interface IBehaviourComponentFactory { }

	public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory { }

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance { get; set; }
	}
}
