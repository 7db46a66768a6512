/*
 * Base component for animated characters that caches its own components and wraps the skeleton for
 * flipping, tinting and playing animations. Awake stores the transform, skeleton animation, mesh
 * renderer, 2D box collider and platformer motor from the same GameObject. The collision and
 * trigger handlers are empty virtual hooks for subclasses. The animation setters remember the last
 * name requested, so GetStateAnimation returns it without asking the skeleton.
 */
using UnityEngine;
using System;

public class CharacterBase : MonoBehaviour
{
	[HideInInspector]
	public Transform characterTrans;
	protected SkeletonAnimation skeletonAnimation;
	protected MeshRenderer meshRenderer;
	protected BoxCollider2D collider2D;
	protected PlatformerMotor2D _motor;

	protected string animationName;
	
	//	awake
	public virtual void Awake ()
	{
		// Subclasses that override Awake need to call this base version, because every wrapper
		// method below dereferences these cached components.
		characterTrans = transform;
		skeletonAnimation = GetComponent <SkeletonAnimation> ();
		meshRenderer = GetComponent<MeshRenderer>();
		collider2D = GetComponent <BoxCollider2D> ();
		_motor = GetComponent <PlatformerMotor2D> ();
	}

    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        
    }
	
	public virtual void OnTriggerEnter2D (Collider2D col)
	{

	}
    
	public virtual void OnTriggerExit2D (Collider2D col)
	{

	}
	
	public bool FlipFace { get { return skeletonAnimation.skeleton.flipX; } }

	public void FlipFaceAsisX (bool flip)
	{
		FlipFaceAsisX (flip, null);
	}

	public void FlipFaceAsisX (bool flip, Action callback)
	{
		skeletonAnimation.skeleton.flipX = flip;
		if (callback != null)
			callback ();
	}

	public void FlipFaceAsisY (bool flip)
	{
		skeletonAnimation.skeleton.flipY = flip;
	}

	public void SetAnimationName (string animationName)
	{
		this.animationName = animationName;
		skeletonAnimation.AnimationName = animationName;
	}

	public void SetAnimationState (int trackIndex, string animationName,bool loop)
	{
		this.animationName = animationName;
		skeletonAnimation.state.SetAnimation (trackIndex, animationName, loop);
	}

	public void AddAnimationState (int trackIndex, string animationName, bool loop, float time)
	{
		// AddAnimation queues behind the current entry on the track after the given delay; unlike
		// the two setters above it leaves animationName unchanged, so GetStateAnimation still
		// reports the animation set last.
		skeletonAnimation.state.AddAnimation (trackIndex, animationName, loop, time);
	}

	public string GetStateAnimation ()
	{
		return animationName;
	}

	public void SetColor (Color color)
	{
		skeletonAnimation.skeleton.SetColor(color);
	}
}
