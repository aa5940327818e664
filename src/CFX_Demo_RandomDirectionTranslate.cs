/*
 * Moves the object every frame along a direction randomised at start, optionally adding a gravity
 * drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	public bool gravity = false;
	
	Vector3 dir; //Set this direction at the spawn
	
	void Start() {
		dir = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f)).normalized;
		// Scaling by axis zeroes the masked components, so with axis at zero only baseDir remains.
		dir.Scale(axis);
		dir += baseDir;
	}
	
	void Update () {
		transform.Translate(dir * speed * Time.deltaTime); //Move along X axis
		
		if (gravity) transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
