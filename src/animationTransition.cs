/*
 * Drives the avatar's Animator from the characterController on controlObject. Each frame it sends
 * the controller's local speeds and a jump flag as parameters, and snaps the held weapon to the
 * right hand bone. The controller calls SwitchWeapon and ThrowGrenade to set the weapon and throw
 * flags, and GRENThrow is cleared again on this component's next Update.
 */
using UnityEngine;

[RequireComponent (typeof(GameObject))]
public class animationTransition : MonoBehaviour {
	
	public GameObject controlObject;
	private Animator animator;
	private characterController controller;
	
	void Start () {
		animator = GetComponent<Animator>();
		controller = controlObject.GetComponent<characterController>();
		// Playback rate scales with run speed relative to 5: runSpeed 5 gives speed 1, and
		// runSpeed 10 gives 2.
		animator.speed = controller.runSpeed / 5f;
	}
	
	void Update () {
		if (animator) {
			AnimateMovement();
			PositionGun();
		}
		if(animator.GetBool("GRENThrow"))
		{
			animator.SetBool("GRENThrow", false);
		}
	}
	
	void AnimateMovement()
	{
		Vector3 localVelocity = controller.pSpeed;
		localVelocity.y = Mathf.Abs(localVelocity.y);
		// Speeds are divided by the playback rate so faster playback doesn't count twice: at speed
		// 2, a forward speed of 10 is sent as 5.
		animator.SetFloat("ForwardSpeed", localVelocity.z/animator.speed);
		animator.SetFloat("StrafeSpeed", localVelocity.x/animator.speed);
		
		// The absolute vertical speed is tested, so both rising and falling faster than 0.5 count
		// as jumping.
		if (localVelocity.y > 0.5f) {
			animator.SetBool("Jumping",true);
		} else {
			animator.SetBool("Jumping",false);	
		}
	
	}
	
	public void SwitchWeapon(int currWeapon)
	{
		// Indexes 0 to 4 each set one flag and clear the other four; any other index clears all
		// five.
		switch(currWeapon)
		{
		case 0:
			animator.SetBool("SEMI",true);
			animator.SetBool("LASE",false);
			animator.SetBool("GAUS",false);
			animator.SetBool("GREN",false);
			animator.SetBool("FISH",false);
			break;
		case 1:
			animator.SetBool("SEMI",false);
			animator.SetBool("LASE",true);
			animator.SetBool("GAUS",false);
			animator.SetBool("GREN",false);
			animator.SetBool("FISH",false);
			break;
		case 2:
			animator.SetBool("SEMI",false);
			animator.SetBool("LASE",false);
			animator.SetBool("GAUS",true);
			animator.SetBool("GREN",false);
			animator.SetBool("FISH",false);
			break;
		case 3:
			animator.SetBool("SEMI",false);
			animator.SetBool("LASE",false);
			animator.SetBool("GAUS",false);
			animator.SetBool("GREN",true);
			animator.SetBool("FISH",false);
			break;
		case 4:
			animator.SetBool("SEMI",false);
			animator.SetBool("LASE",false);
			animator.SetBool("GAUS",false);
			animator.SetBool("GREN",false);
			animator.SetBool("FISH",true);
			break;
		default:
			animator.SetBool("SEMI",false);
			animator.SetBool("LASE",false);
			animator.SetBool("GAUS",false);
			animator.SetBool("GREN",false);
			animator.SetBool("FISH",false);
			break;
		}
	}
	
	void PositionGun()
	{
		controller.myWeapon.transform.position = animator.GetBoneTransform(HumanBodyBones.RightHand).position;
		if(animator.GetBool("GREN")) {
			controller.myWeapon.transform.rotation = animator.GetBoneTransform(HumanBodyBones.RightHand).rotation;
		} else {
			controller.myWeapon.transform.LookAt(controller.target.transform);
		}
	}
	
	public void ThrowGrenade()
	{
		animator.SetBool("GRENThrow",true);
	}
}
