/*
 * Reacts to tracking of a joker target. Start registers with the TrackableBehaviour on the same
 * GameObject. DETECTED, TRACKED and EXTENDED_TRACKED count as found, and anything else counts as
 * lost. On found, it removes the HomeController object, enables all child renderers and passes the
 * trackable's name to ARViewController.OnJokerFound. On lost, it disables those renderers and
 * calls OnJokerLost. Colliders are left unchanged.
 */
using UnityEngine;
 
namespace Vuforia
{
	public class JokerController : MonoBehaviour, ITrackableEventHandler {
		
		public ARViewController ARViewController;
		private TrackableBehaviour mTrackableBehaviour;
		
		void Start() {
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour) {
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}	
		}      
    	
		public void OnTrackableStateChanged(
			TrackableBehaviour.Status previousStatus,
			TrackableBehaviour.Status newStatus)
		{
			if (newStatus == TrackableBehaviour.Status.DETECTED ||
				newStatus == TrackableBehaviour.Status.TRACKED ||
				newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
			{
				OnTrackingFound();
			}
			else
			{
				OnTrackingLost();
			}
		}

		private void OnTrackingFound()
		{
			// Removes the home screen object that GotoARView kept alive across the load. This runs
			// on every found event and finds nothing once that object is gone.
			HomeController.DestroyIfExists();
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			
			// Enable rendering:
			foreach (Renderer component in rendererComponents) {
				component.enabled = true;
			}
			Debug.Log("Joker " + mTrackableBehaviour.TrackableName + ": found");	
			
			ARViewController.OnJokerFound(mTrackableBehaviour.TrackableName);
		}   
		
		private void OnTrackingLost()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			
			// Disable the rendering:
			foreach (Renderer component in rendererComponents) {
				component.enabled = false;
			}
			Debug.Log("Joker " + mTrackableBehaviour.TrackableName + ": lost");	
			
			ARViewController.OnJokerLost(mTrackableBehaviour.TrackableName);
		}
	}
}
