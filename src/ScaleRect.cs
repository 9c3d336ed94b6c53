//NOTE : This is the script to change Rectangle Size
using UnityEngine;
public class ScaleRect : MonoBehaviour
{

	
	
	//Function to set Rect
	public static Rect returnRect;
	
	//Define Width and Height of iPad & all tablets.
	public static float customWidth = 1024f;
	public static float customHeight = 768f;
	
	/// <summary>
	/// Scales a rect laid out for 1024x768 to the current screen, e.g. x=512 on a 2048 wide screen
	/// gives 1024. Width and height scale on separate axes, so aspect ratio is not kept.
	/// </summary>
	public static Rect scaledRect (float x, float y, float width, float height)
	{
		//This function first scale rect as per devices are screen size.
		x = x * Screen.width / customWidth;			
		y = y * Screen.height / customHeight;			
		width = width * Screen.width / customWidth;	
		height = height * Screen.height / customHeight;
		returnRect = new Rect (x, y, width, height);
		return returnRect;
	}
}
