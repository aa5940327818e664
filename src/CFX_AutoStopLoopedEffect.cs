/*
 * Counts effectDuration down from each enable. When it runs out, it stops the particle system and
 * its children and disables any CFX_Demo_Translate mover on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration = 2.5f;
	
	float d = 0;
	
	void OnEnable() {
		d = effectDuration; //Restart the duration
	}
	
	void Update() {
		if (d > 0) {
			d -= Time.deltaTime;
			if (d <= 0) {
				GetComponent<ParticleSystem>().Stop(true);
				
				CFX_Demo_Translate moveSc = gameObject.GetComponent<CFX_Demo_Translate>();
				if (moveSc != null) {
					moveSc.enabled = false;
				}
			}
		}
	}
}
