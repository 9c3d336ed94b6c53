// Stand-in for the FingerGestures plug-in: the swipe event, which the host raises, and the sample
// scripts that Swipper builds on.
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down
	}

	public delegate void SwipeEventHandler (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);

	public static event SwipeEventHandler OnFingerSwipe;

	public static void RaiseFingerSwipe (Vector2 startPos, SwipeDirection direction)
	{
		if (OnFingerSwipe != null)
			OnFingerSwipe (0, startPos, direction, 1);
	}
}

public class SampleBase : MonoBehaviour
{
}

public class SampleUI : MonoBehaviour
{
}
