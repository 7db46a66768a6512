/*
 * Shared base for enemies. Awake caches the components on the same GameObject: motor, Spine
 * SkeletonAnimation, collider, renderer, HP bar, Player and EnemyController2D. The other methods
 * are thin wrappers over these cached components, and subclasses override the empty collision and
 * trigger hooks.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
	[HideInInspector]
	public Transform enemyTrans;
	protected SkeletonAnimation skeletonAnimation;
	[HideInInspector]
	public BoxCollider2D collider2D;
	protected MeshRenderer meshRederer;
	protected PlatformerMotor2D _motor;
	protected float currentIndexScale;
	protected EnemyHPBar enemyHPBar;
	[HideInInspector]
	public Player enemyController2D;
	protected EnemyController2D enm2D;
	protected string animationName;


	[Header("Chỉ số enemy")]
	public float attack;
	public float HP;
	public Transform bullet;

	[Header("Chỉ số Bullet")]
	public float bulletSpeed;

	[Header("LayerMask Cho từng AI")]
	public LayerMask groundLayerMask;
	public LayerMask playerlayerMask;
	public LayerMask deathMask;

	[Header("Phần thưởng Enemy khi chết")]
	public int rewardCoin;
	public int rewardBeam;
	public int rewardLife;

	void Awake()
	{
		enemyTrans = transform;
		_motor = GetComponent<PlatformerMotor2D>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		collider2D = GetComponent<BoxCollider2D>();
		meshRederer = GetComponent<MeshRenderer>();
		// Vertical scale when Awake runs, kept for subclasses.
		currentIndexScale = enemyTrans.localScale.y;
		enemyHPBar = GetComponent<EnemyHPBar>();
		enemyController2D = GetComponent<Player>();
		enm2D = GetComponent<EnemyController2D>();
	}

	public virtual void OnCollisionEnter2D(Collision2D col)
	{
	
	}

	public virtual void OnTriggerEnter2D(Collider2D col)
	{
	
	}

	public virtual void OnTriggerExit2D(Collider2D col)
	{
	
	}

	/// <summary>
	/// True while the skeleton is mirrored on the X axis.
	/// </summary>
	public bool FlipFace
	{
		get{ return skeletonAnimation.skeleton.flipX; }
	}

	public virtual void FlipFaceAsisX(bool flip)
	{
		skeletonAnimation.skeleton.flipX = flip;
	}

	public void FlipFaceAsisY(bool flip)
	{
		skeletonAnimation.skeleton.flipY = flip;
	}

	/// <summary>
	/// Both animation setters record the name, so GetStateAnimation returns whichever setter was
	/// called last.
	/// </summary>
	public void SetAnimationName(string animationName)
	{
		this.animationName = animationName;
		skeletonAnimation.AnimationName = animationName;
	}

	public void SetAnimationState(int trackIndex, string animationName, bool loop)
	{
		this.animationName = animationName;
		skeletonAnimation.state.SetAnimation(trackIndex, animationName, loop);
	}

	public string GetStateAnimation()
	{
		return animationName;
	}

	public void DeacticePlayerPlatform()
	{
		enemyController2D.enabled = false;
	}

	public void DeactiveMotorPlatform()
	{
		_motor.enabled = false;
	}

	public void ActiveMotorPlatform()
	{
		_motor.enabled = true;
	}

	/// <summary>
	/// Spawns one pooled pickup per reward unit, 0.6 above the enemy, and calls Drop on each. With
	/// rewardCoin 3, three coins spawn; a count of zero or less spawns none of that kind.
	/// </summary>
	public void AddReward()
	{
		if(rewardCoin > 0)
		{
			for(int i = 0; i < rewardCoin; i++)
			{
				var coin = Rooster.PoolUtils.Spawn<Coin>(EncryptManager.decode("OCwCRw8XNAoWKQ=="),
					new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				coin.Drop();
			}
		}

		if(rewardBeam > 0)
		{
			for(int i = 0; i < rewardBeam; i++)
			{
				var beam = Rooster.PoolUtils.Spawn<Beam>(EncryptManager.decode("OC0ITwwmGR0z"),
					new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				beam.Drop();
			}
		}

		if(rewardLife > 0)
		{
			for(int i = 0; i < rewardLife; i++)
			{
				var life = Rooster.PoolUtils.Spawn<Life>(EncryptManager.decode("OCMESAQmGR0z"),
					new Vector3(enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				life.Drop();
			}
		}
	}

	public void SetColor(Color color)
	{
		skeletonAnimation.skeleton.SetColor(color);
	}

	public void SetTimeScale(float ts)
	{
		skeletonAnimation.timeScale = ts;
	}
}
