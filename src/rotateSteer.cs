/*
 * Turns a steering-wheel widget by touch and publishes its turn as the static wheelRow, from -1 to
 * 1. OnPress records the touch angle around the wheel's screen centre. OnDrag adds each change in
 * that angle to wheelAngle, clamped to ±wheelAngleMax, then rotates the widget. While the wheel is
 * released, Update springs it back to zero at speedRotateBack degrees per second.
 */
using UnityEngine;

public class rotateSteer : MonoBehaviour
{  
	public Camera camera;  
	public float wheelAngleMax = 500.0f;         
	public float speedRotateBack = 1000.0f;     
	public float wheelAngleScaledToOne;
	
	private Vector3 wheelCenter;     
	private float wheelAngle = 0.0f;
	private float wheelOldAngle = 0.0f;
	private bool isReset = false;
	private bool isPressed = false;
	public static float wheelRow = 0;

	void Start()
	{
		wheelCenter = camera.WorldToScreenPoint(this.gameObject.transform.position);
		wheelRow = 0;
	}
	
	void Update()
	{
		if (!isPressed && !isReset)
		{
			resetWheel();
		}
	}
	
	void OnPress(bool isPressed)
	{
		this.isPressed = isPressed;
		Debug.Log(wheelCenter + "**********" + UICamera.lastTouchPosition);
		// Reference angle at touch-down, so the first drag measures only movement since the press.
		wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0));
		isReset = false;
	}
	
	void OnDrag(Vector2 delta)
	{
		if (isPressed)
		{
			doSteeringCalculations();
			doSteeringWidgetRotation();
			wheelRow = wheelAngleScaledToOne;
		}
	}
	
	void doSteeringCalculations()
	{
		float currentAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y, 0));
		// Touches within 5 pixels of the centre are ignored, since the angle swings sharply there.
		if (Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 5)
		{
			// Vector2.Angle is unsigned, 0 to 180 from up, so the side of the centre supplies the
			// sign.
			if (UICamera.lastTouchPosition.x > wheelCenter.x)
			{
				wheelAngle -= (currentAngle - wheelOldAngle);
			}
			else
			{
				wheelAngle += (currentAngle - wheelOldAngle);
			}
		}
		
		
		if (wheelAngle > wheelAngleMax)
		{
			wheelAngle = wheelAngleMax;
		}
		else if (wheelAngle < -wheelAngleMax)
		{
			wheelAngle = -wheelAngleMax;
		}
		
		
		wheelOldAngle = currentAngle;
		log("Wheel Angle: " + wheelAngle);
	}
	
	void doSteeringWidgetRotation()
	{
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
		if (wheelAngle != 0)
		{
			// With wheelAngleMax 500, a wheelAngle of 250 gives -0.5. A counterclockwise widget
			// turn yields negative output.
			wheelAngleScaledToOne = - wheelAngle / wheelAngleMax;
		}
		else
		{
			wheelAngleScaledToOne = 0;
		}
		log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}
	
	void resetWheel()
	{
		if (!Mathf.Approximately(0f, wheelAngle))
		{
			log("Resetting wheel angle: " + wheelAngle);
			wheelRow = 0;
			Debug.Log ("reset wheel :" + wheelRow);
			doSteeringWidgetRotation();
			// At speed 1000 and 60 frames per second, the wheel returns about 16.7 degrees per
			// frame.
			float dAngle = speedRotateBack * Time.deltaTime;
			
			if (Mathf.Abs(dAngle) > Mathf.Abs(wheelAngle))
			{
				wheelAngle = 0;
				return;
			}
			
			if (wheelAngle > 0)
			{
				wheelAngle -= dAngle;
			}
			else
			{
				wheelAngle += dAngle;
			}
			wheelRow = wheelAngleScaledToOne;
		}
		else
		{
			
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			// Stops Update from calling resetWheel again until the next press.
			isReset = true;
		}
	}
	
	public void reset()
	{
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		
		isReset = false;
		isPressed = false;
		wheelRow = 0;
		Debug.Log ("reset wheel :" + wheelRow);
	}

	private void log(string info)
	{
		
	}
}
