/*
 * Static helpers over Unity touch and accelerometer input; touches are addressed by their index in
 * Input's touch list.
 */
using UnityEngine;

namespace Utils
{
	public class InputUtils
	{
		public static float? GetLastTouchMoveAngle()
		{
			var speed = InputUtils.GetLastTouchMoveSpeed();
			
			if(speed != null)
			{
				var movement = (Vector2)speed;
				// Vector2.Angle is unsigned (0 to 180), so downward moves are mirrored to give 0
				// to 360 counterclockwise from right: delta (0,-1) gives 90, then 270.
				var angle = Vector2.Angle(Vector2.right, movement);
				
				if(movement.y < 0)
				{
					angle = 360.0f - angle;
				}
				
				return angle;
			}
			
			return null;
		}
		
		public static Vector2? GetLastTouchMoveSpeed()
		{
			if(Input.touchCount > 0)
			{
				// Only the first touch counts; deltaPosition is movement since the previous frame,
				// not per second.
				var touch = Input.GetTouch(0);
				
				if(touch.phase == TouchPhase.Moved)
				{
					return touch.deltaPosition;
				}
			}
			return null;
		}
		
		public static bool IsTouchScreenTapped()
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(IsTouchScreenTapped(i))
				{
					return true;
				}
			}
			
			return false;
		}
		
		public static bool IsTouchScreenTapped(int touchIndex)
		{
			if(Input.touchCount > touchIndex)
			{
				var touch = Input.GetTouch(touchIndex);
				if(touch.phase == TouchPhase.Began)
				{
					return true;
				}
			}
			
			return false;
		}
		
		public static Vector3 GetAcceleration(){
			if (Application.platform == RuntimePlatform.Android)
			return Input.acceleration;
			
			return Input.acceleration;
		}
		
		public static bool IsTouchOverGameObject(int touchIndex, Camera camera, GameObject gameObject)
		{
			if(Input.touchCount > touchIndex)
			{
				var touch = Input.GetTouch(touchIndex);
				RaycastHit hit;
				// Compares only the nearest hit within the camera's culling mask, so another
				// collider in front means false.
				var didHit = Physics.Raycast(camera.ScreenPointToRay(touch.position), out hit, 
				                             Mathf.Infinity, camera.cullingMask);
				
				
				if(didHit && hit.collider.gameObject == gameObject)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
