/*
 * While enabled, listens for FingerGestures swipes and calls Contoller.Instance.SpinRile when a
 * downward swipe starts over this object's collider. Hit testing casts a ray from Camera.main, not
 * from the cammy field.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/Swipe")]
public class Swipper: SampleBase
{
	public Camera cammy;
	
	void OnEnable()
	{
		GetComponent<SampleUI>().enabled = false;
		
		// Subscribing here and unsubscribing in OnDisable means a disabled object stops receiving
		// swipes.
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
	}
	
	void Update()
	{
		
	}
	
	void FingerGestures_OnFingerSwipe( int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
	{
		GameObject pickedObject = PickObject1(startPos);
		
		if( pickedObject == gameObject )
		{
			Debug.Log("Swiped in direction    "+direction);
			
			if(direction == FingerGestures.SwipeDirection.Down)
			{
				Contoller.Instance.SpinRile();
			}
		}
	}
	
	//Used when finger is detected upon the screen
	
	public static GameObject PickObject1(Vector2 screenPos) 
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		
		if( Physics.Raycast(ray, out hit))
		{
			// Returns the first collider hit along the ray, or null when nothing is hit.
			return hit.collider.gameObject;
		}
		
		return null;	
	}
}
