/*
 * Drives an Animator from the state of an enemyScript found on controlObject. Start caches both
 * components, scales playback speed to the agent's run speed and sets the weapon flags. Each
 * Update then feeds movement parameters, snaps the weapon to the right-hand bone, and latches the
 * Dead flag once the controller reports death. enemyScript calls ThrowGrenade when a grenade
 * leaves the hand.
 */
using UnityEngine;

[RequireComponent(typeof(GameObject))]
public class enemyAnimationTransition : MonoBehaviour {

    /// <summary>
    /// Must carry an enemyScript, because Start reads it without a null check and every later frame
    /// dereferences the cached controller.
    /// </summary>
    public GameObject controlObject;
    public weapType weaponType = weapType.GAUS;

    private Animator animator;
    private enemyScript controller;

    private void Start() {
        animator = GetComponent<Animator>();	
        controller = controlObject.GetComponent<enemyScript>();

        // Equalize overall speed to be equivalent to the NavmeshAgent in motion
        animator.speed = controller.runSpeed / 5.0f;

        // SwitchWeapon writes through the animator field, so it can only run after the
        // GetComponent above has assigned it.
        SwitchWeapon(weaponType);
    }

    private void Update()
    {
        if (animator)
        {
            AnimateMovement();
            PositionGun();

            // Dead is only ever set to true here, and nothing in this class clears it.
            if (controller.isDead)
            {
                animator.SetBool("Dead", true);
            }
        }
    }

    private void AnimateMovement()
    {
        Vector3 localVelocity = controller.eSpeed;
        localVelocity.y = Mathf.Abs(localVelocity.y);

        // Dividing by animator.speed undoes the playback scaling set in Start. For example,
        // runSpeed 10 gives speed 2, so a velocity z of 6 is sent as ForwardSpeed 3.
        animator.SetFloat("ForwardSpeed", localVelocity.z / animator.speed);
        animator.SetFloat("StrafeSpeed", localVelocity.x / animator.speed);
    }

    /// <summary>
    /// Exactly one weapon flag ends up true, matching the argument, and any value outside the five
    /// named cases clears all five.
    /// </summary>
    public void SwitchWeapon(weapType weaponType)
    {
        switch (weaponType)
        {
            case weapType.SEMI:
                animator.SetBool("SEMI", true);
                animator.SetBool("LASE", false);
                animator.SetBool("GAUS", false);
                animator.SetBool("GREN", false);
                animator.SetBool("FISH", false);
                break;

            case weapType.LASE:
                animator.SetBool("SEMI", false);
                animator.SetBool("LASE", true);
                animator.SetBool("GAUS", false);
                animator.SetBool("GREN", false);
                animator.SetBool("FISH", false);
                break;

            case weapType.GAUS:
                animator.SetBool("SEMI", false);
                animator.SetBool("LASE", false);
                animator.SetBool("GAUS", true);
                animator.SetBool("GREN", false);
                animator.SetBool("FISH", false);
                break;

            case weapType.GREN:
                animator.SetBool("SEMI", false);
                animator.SetBool("LASE", false);
                animator.SetBool("GAUS", false);
                animator.SetBool("GREN", true);
                animator.SetBool("FISH", false);
                break;

            case weapType.FISH:
                animator.SetBool("SEMI", false);
                animator.SetBool("LASE", false);
                animator.SetBool("GAUS", false);
                animator.SetBool("GREN", false);
                animator.SetBool("FISH", true);
                break;

            default:
                animator.SetBool("SEMI", false);
                animator.SetBool("LASE", false);
                animator.SetBool("GAUS", false);
                animator.SetBool("GREN", false);
                animator.SetBool("FISH", false);
                break;
        }
    }

    private void PositionGun()
    {
        // Runs every frame, so the weapon follows the hand bone wherever the current animation
        // puts it.
        controller.myEnemyWeapon.transform.position = animator.GetBoneTransform(HumanBodyBones.RightHand).position;
        
        // Aim is only updated while attacking, and in other states the weapon keeps its last
        // rotation. AimOffset raises the target 1.2 units and adds the controller's drifting x/z
        // jitter.
        if (controller.CurrentState == enemyState.ATTK)
        {
            controller.myEnemyWeapon.transform.LookAt(controller.playerObj.transform.position + controller.AimOffset);
        }
    }

    public void ThrowGrenade()
    {
        // Nothing in this class sets GRENThrow back to false.
        animator.SetBool("GRENThrow", true);
    }

}
