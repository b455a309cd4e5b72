using UnityEngine;

/// <summary>
/// Spawns kuchBhi once, at this object's position and rotation, the first frame
/// GameManager._isMission becomes true.
/// </summary>
public class Garmenia : MonoBehaviour {

	public GameObject kuchBhi;
	public bool once;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// once keeps this to a single spawn even though _isMission stays true on every frame
		// after.
		if(GameManager._isMission == true && once == false)
		{
			Instantiate(kuchBhi, transform.position, transform.rotation);
			once = true;
		}
	}
}
