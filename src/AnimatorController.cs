using UnityEngine;

public class AnimatorController : MonoBehaviour
{
	public Animator animator;

	public string animationName;
	[Range(0,1)]
	public float lerpVal;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void  Update () {
		// Replaying each frame at normalized time lerpVal pins the pose to the slider value.
		animator.Play (animationName,0,lerpVal);	
	}
}
