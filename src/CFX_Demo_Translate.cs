using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour {
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	
	public bool gravity = false;
	
	Vector3 dir; //Set this direction at the spawn
	
	void Start() {
		// rotation scales the random angles, so a 0 component leaves that axis unrotated.
		dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
		dir.Scale(rotation);
		transform.localEulerAngles = dir; //Rotate the object on the beginning
	}
	
	void Update () {
		// Moves along the local axis after the random rotation, so the world direction differs per
		// spawn.
		transform.Translate(axis * speed * Time.deltaTime, Space.Self); //Move along local coordinates
	}
}
