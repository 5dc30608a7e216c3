/*
 * Places this object vertically once at Start by the main camera's width-to-height aspect:
 * posYSpecial from 0.75 up, posYNormal from 0.55, posYSpecial2 from 0.45, and no change below
 * 0.45.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class AspectRatioController : MonoBehaviour {
	public float posYNormal;
	public float posYSpecial;
	public float posYSpecial2;
	// Use this for initialization
	void Start () {
		
		if (Camera.main.aspect >= .75f) {
			Vector3 v3 = gameObject.transform.localPosition;
			v3.y = posYSpecial;
			gameObject.transform.localPosition = v3;
		}
		else if (Camera.main.aspect >= .55f && Camera.main.aspect < .75f ) {
			Vector3 v3 = gameObject.transform.localPosition;
			v3.y = posYNormal;
			gameObject.transform.localPosition = v3;
		}
		else if (Camera.main.aspect >= .45f && Camera.main.aspect < .55f) {
			Vector3 v3 = gameObject.transform.localPosition;
			v3.y = posYSpecial2;
			gameObject.transform.localPosition = v3;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
