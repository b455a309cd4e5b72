// Stand-in for the car controller (RCC): the car's speed and the global steering settings.
// The driving itself is the engine's part; the host sets the speed.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { public float speed; }

public class RCC_Settings
{
	static RCC_Settings instance;
	public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
