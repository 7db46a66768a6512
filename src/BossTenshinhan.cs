/*
 * A boss enemy that runs a repeating attack cycle driven by DOTween delays rather than Update. It
 * fires from a stand point, flies to pointFly to fire eight-way bursts, fires more eight-way
 * bursts from one of two random points, then moves to the other stand point to fire two opposite
 * bullets before starting again. The first three phases each schedule numberShoot delayed
 * callbacks and use the shared indexCheck counter to start the next phase when the last one runs.
 * Player hits come in through OnTriggerEnter2D and go to Hurt, which lowers HP and updates the
 * boss bar. Death calls EndGame, which kills all tweens and coroutines so the cycle stops.
 */
using DG.Tweening;
using Rooster;
using System.Collections;
using UnityEngine;

public class BossTenshinhan : EnemyBase
{
    [Header("Danh sách animation")]
    [SpineAnimation]
    public string fireAnimation;
    [SpineAnimation]
    public string walkAnimation;
    [SpineAnimation]
    public string jumpAnimation;
    [SpineAnimation]
    public string idleAnimation;
    [SpineAnimation]
    public string deathAnimation;
    [SpineAnimation]
    public string hitAnimation;
    [SpineAnimation]
    public string defiantAnimation;

    [Header("Cấu hình boss")]
    public Transform pointStand1;
    public Transform pointStand2;
    public Transform pointFly;
    public GameObject FireBoss;
    public Transform pointBullet1;
    public Transform pointBullet2;
    public Transform gunTip;

    /// <summary>
    /// Spacing between shots in a phase: callback i fires at fireRate * i, so fireRate 0.5 with
    /// numberShoot 4 fires at 0.5, 1.0, 1.5 and 2.0 seconds.
    /// </summary>
    public float fireRate;
    /// <summary>
    /// With zero or less, no shot callback is scheduled, so indexCheck never reaches this value and
    /// the cycle does not advance.
    /// </summary>
    public int numberShoot = 4;
    public float timeSpawnBeam;
    public int numberStar;
    /// <summary>
    /// Counts the shots fired in the current phase. It is shared by all three shooting phases and
    /// reset to 0 right after the next phase is scheduled.
    /// </summary>
    private int indexCheck;
    /// <summary>
    /// The stand point in use. GetTempStand switches it between the two stands each cycle.
    /// </summary>
    private Transform tempStand;
    /// <summary>
    /// HP as it was at Start, so the boss bar can show current HP against the starting value.
    /// </summary>
    private float maxHP;

    private bool isHurt;
    private bool isDie;

    private string skill1 = EncryptManager.decode("OC0YQg0BAjgsGwYBVw==");
    private string skill2 = EncryptManager.decode("OC0YQg0BAjgsGwYBUQ==");
    private string skill3 = EncryptManager.decode("OC0YQg0BAjgsGwYBVg==");
    private string skill4 = EncryptManager.decode("OC0YQg0BAjgsGwYBUA==");

    void Start()
    {
        tempStand = pointStand1;
        maxHP = HP;

        DeactiveMotorPlatform();
        // Starts two coroutines by name. Each decoded string must name a coroutine method on this
        // component.
        StartCoroutine(EncryptManager.decode("IAcITQogHxcLFwEbCkAzAAAKFhs="));
        StartCoroutine(EncryptManager.decode("MB8MWQwmEwQD"));
        // Only the first phase is started here; each later phase is started from the previous
        // phase's callbacks.
        ActionShootSkill1();
    }

    /// <summary>
    /// Every timeSpawnBeam seconds it spawns at a random x between the two stands, half a collider
    /// height above pointStand1. It skips the spawn while LevelManager.LimitBeam is 3 or more, and
    /// this loop only ever raises that count.
    /// </summary>
    IEnumerator SpawmBeam()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeSpawnBeam);
            if (LevelManager.Instance.LimitBeam < 3)
            {
                float point = Random.Range(pointStand1.position.x, pointStand2.position.x);
                PoolUtils.Spawn(EncryptManager.decode("OC0ITww5"), new Vector3(point, pointStand1.position.y + (collider2D.size.y / 2)), Quaternion.identity);
                LevelManager.Instance.LimitBeam++;
            }

        }
    }

    private IEnumerator CheckDirectionPlayer()
    {
        while (true)
        {
            // Checks once per physics step and turns toward the player. It stops turning while the
            // player is dead.
            yield return new WaitForFixedUpdate();
            if (ControllerManager.GetSongoku().isDie == false)
            {
                if (enemyTrans.position.x < ControllerManager.GetSongoku().transform.position.x)
                {
                    FlipRight();
                }
                else
                {
                    FlipLeft();
                }
            }
        }
    }

    private void ActionShootSkill1()
    {
        // Snaps the boss to the current stand, which GetTempStand may have switched during the
        // previous cycle.
        enemyTrans.position = tempStand.position;
        for (int i = 1; i <= numberShoot; i++)
        {
            DOTween.Sequence().AppendInterval(fireRate * i).AppendCallback(() =>
            {
                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                SetAnimationState(1, fireAnimation, false);
                BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
                bullet.Move(FlipFace, bulletSpeed);
                indexCheck++;
                if (indexCheck == numberShoot)
                {
                    ActionShootSkill2();
                    indexCheck = 0;
                }
            });
        }
    }

    private void ActionShootSkill2()
    {
        // Two-point path: after a 1 second delay, the boss moves in a straight line from where it
        // stands to pointFly over 1 second.
        Vector3[] paths = { enemyTrans.position, pointFly.position };
        enemyTrans.DOPath(paths, 1, PathType.Linear, PathMode.Ignore, 10, Color.green)
                    .SetDelay(1)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        FireBoss.SetActive(true);
                        for (int i = 1; i <= numberShoot; i++)
                        {
                            DOTween.Sequence().AppendInterval(fireRate * i).AppendCallback(() =>
                            {
                                SetAnimationState(1, fireAnimation, false);
                                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRg=="));
                                // Eight rotations of 45 * j give 0, 45, … 315 degrees, a full ring
                                // of bullets.
                                for (int j = 0; j < 8; j++)
                                {
                                    BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.Euler(0, 0, (45 * j)));
                                    bullet.Move(FlipFace, bulletSpeed);

                                }
                                indexCheck++;
                                if (indexCheck == numberShoot)
                                {
                                    ActionShootSkill2Expand();
                                    indexCheck = 0;
                                }
                            });

                        }
                    });
    }

    private void ActionShootSkill2Expand()
    {
        Vector3 pos;
        Transform[] pointBullets = { pointBullet1, pointBullet2 };
        for (int i = 1; i <= numberShoot; i++)
        {
            DOTween.Sequence().AppendInterval(fireRate * i).AppendCallback(() =>
            {
                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));

                SetAnimationState(1, fireAnimation, false);
                // pos is shared by every callback in this loop, but each callback sets it before
                // spawning, so each burst picks its own random point.
                pos = pointBullets[Random.Range(0, pointBullets.Length)].position;
                for (int j = 0; j < 8; j++)
                {
                    BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill4, pos, Quaternion.Euler(0, 0, 45 * j));
                    bullet.Move(FlipFace, bulletSpeed);

                }
                indexCheck++;
                if (indexCheck == numberShoot)
                {
                    ActionShootSkill3();
                    indexCheck = 0;
                }
            });

        }
    }

    private void ActionShootSkill3()
    {
        // GetTempStand switches the stand first, so a boss that began at pointStand1 lands on
        // pointStand2, and the next ActionShootSkill1 snaps it there.
        Vector3[] paths = { enemyTrans.position, GetTempStand().position };
        enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green)
            .SetDelay(1)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRw=="));
                FireBoss.SetActive(false);
                SetAnimationState(1, fireAnimation, false);
                BulletBoss bulletRight = PoolUtils.Spawn<BulletBoss>(skill3, enemyTrans.position, Quaternion.identity);
                // The two bullets start at the boss's position, one moving right (true) and one
                // moving left (false).
                bulletRight.Move(true, bulletSpeed);
                BulletBoss bulletLeft = PoolUtils.Spawn<BulletBoss>(skill3, enemyTrans.position, Quaternion.identity);
                bulletLeft.Move(false, bulletSpeed);
                // A 2 second pause before the cycle restarts.
                DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
                {
                    ActionShootSkill1();
                });
            });
    }

    /// <summary>
    /// Switches between the two stands and returns the new one. A null stand goes back to
    /// pointStand1.
    /// </summary>
    private Transform GetTempStand()
    {

        if (tempStand == null)
        {
            tempStand = pointStand1;
        }
        else if (tempStand == pointStand1)
        {
            tempStand = pointStand2;
        }
        else
        {
            tempStand = pointStand1;
        }

        return tempStand;
    }

    #region Triggr

    private void FlipLeft()
    {
        FlipFaceAsisX(false);
        // The gun tip's x offset mirrors to ±0.51 so bullets spawn on the side the boss faces.
        gunTip.localPosition = new Vector3(-0.51f, gunTip.localPosition.y);
    }

    private void FlipRight()
    {
        FlipFaceAsisX(true);
        gunTip.localPosition = new Vector3(0.51f, gunTip.localPosition.y);
    }

    private void Hurt()
    {
        // After a hit, further hits are ignored until the 0.5 second sequence clears isHurt.
        if (isHurt == false)
        {
            SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcQkNAg=="));
            isHurt = true;
            SetAnimationState(1, hitAnimation, false);
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                isHurt = false;
            });
            // Each accepted hit takes away the player's current attack value.
            HP -= ControllerManager.GetSongoku().attack;
            if (HP <= 0)
            {
                // The bar is updated before Death so it shows the final HP when the boss dies.
                BossHP.Instance.Show(HP, maxHP);
                Death();
            }
            else
            {
                BossHP.Instance.Show(HP, maxHP);
            }
        }

    }

    private void Death()
    {
        if (isDie == false)
        {
            // Before the death animation, every active BulletBoss in the scene is returned to the
            // pool.
            BulletBoss[] bullets = FindObjectsOfType<BulletBoss>();
            if (bullets.Length > 0)
            {
                for (int i = 0; i < bullets.Length; i++)
                {
                    PoolUtils.Despawn(bullets[i].transform);
                }
            }
            // The isDie flag lets the death steps run once even if more hits arrive.
            isDie = true;
            SetAnimationState(0, deathAnimation, false);
            ActiveMotorPlatform();
            EndGame();
            // This sequence is created after EndGame's KillAll, so it is not killed and still
            // shows the popup and destroys the boss after 2 seconds.
            DOTween.Sequence().AppendInterval(2f).AppendCallback(() =>
            {
                UIMainManager.Instance.ShowPopupFinishBoss(numberStar);
                Destroy(gameObject);
            });
        }
    }

    #endregion
    public override void OnTriggerEnter2D(Collider2D col)
    {
        // A melee hit spawns an effect at the boss's vertical centre. The colliding object is left
        // in place.
        if (col.CompareTag(Tags.BOX_FIGHTING))
        {
            PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
            Hurt();
            return;
        }
        if (col.CompareTag(Tags.BULLET_PLAYER))
        {
            PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
            // A player bullet is returned to the pool so it cannot hit again.
            PoolUtils.Despawn(col.transform);
            Hurt();
            return;
        }
    }

    public void EndGame()
    {
        // Passing false kills every running tween without completing it, so the boss's pending
        // attack sequences and paths fire no callbacks.
        DOTween.KillAll(false);
        // This also stops the beam and facing loops started in Start.
        StopAllCoroutines();
        ControllerManager.Instance.EndLevel();
    }
}
