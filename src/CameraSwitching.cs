/*
 * Keeps one camera of cameraList active, starting with the first, and SwitchCamera steps to the
 * next one.
 */
using UnityEngine;

public class CameraSwitching : MonoBehaviour {
	public Camera[] cameraList;
	public int currentCamera;
	
	// Use this for initialization
	void Start () {
		currentCamera = 0;
		for (int i = 0; i < cameraList.Length; i++)
		cameraList [i].gameObject.SetActive (false);
		
		if (cameraList.Length > 0)
			cameraList [0].gameObject.SetActive (true);
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Wraps at the end: with 3 cameras, index 2 becomes 3, fails the bound, so camera 2 turns off
	/// and camera 0 turns on.
	/// </summary>
	public void SwitchCamera (){
	
		currentCamera++;
		if (currentCamera < cameraList.Length) {
			cameraList[currentCamera-1].gameObject.SetActive(false);
			cameraList[currentCamera].gameObject.SetActive(true);
		}
		else	{
			cameraList[currentCamera-1].gameObject.SetActive(false);
			currentCamera = 0;
			cameraList[currentCamera].gameObject.SetActive(true);
		}
	}
}
