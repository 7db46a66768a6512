/*
 * Runs a boss fight as a fixed loop of six firing phases. Start places the boss at stand1 and
 * calls ActionStand1. Each phase schedules numberShoot timed shots with DOTween, and the last
 * shot's callback resets the shared counter indexCheck and calls the next phase, so the order is
 * stand1, stand3, fly1, fly2, fly3, stand2, then stand1 again. GetTempStand chooses the point each
 * phase moves to. Meanwhile coroutines turn the boss toward the player and drop beams on a timer,
 * and trigger hits lower HP through Hurt until Death calls EndGame, which kills all tweens and
 * coroutines.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using Rooster;
public class BossVegeta : EnemyBase
{
    /// <summary>
    /// Pool names of the four bullet kinds, passed to PoolUtils.Spawn: skill1 for the stand shots,
    /// skill2 for the straight shots in ActionFly1 and ActionStand2, and skill3 and skill4 for the
    /// curved shots.
    /// </summary>
    private string skill1 = EncryptManager.decode("OC0YQg0BAicBBwYvM0sECRUS"), skill2 = EncryptManager.decode("OC0YQg0BAjgsGwYBVw=="), skill3 = EncryptManager.decode("OC0YQg0BAjgsGwYBUA=="), skill4 = EncryptManager.decode("OC0YQg0BAjgsGwYBUw==");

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
    public Transform stand1;

    public Transform stand2;

    public Transform stand3;
    public Transform fly1;
    public Transform fly2;
    public Transform fly3;

    /// <summary>
    /// Shots per phase. A phase starts the next one only when its counter reaches this value, so at
    /// 0 no shot callback runs and the loop never moves past the first phase.
    /// </summary>
    public int numberShoot = 4;
    /// <summary>
    /// Scales the curved-shot flight time, which is bulletSpeed * timeShootFollow *
    /// Time.fixedDeltaTime seconds. With bulletSpeed 10, this at 4 and a 0.02 fixed step, a shot
    /// takes 0.8 s to arrive.
    /// </summary>
    public int timeShootFollow = 4;

    /// <summary>
    /// Middle control point of every curved shot path, between its start and the player.
    /// </summary>
    public Transform bullet_point;

    public GameObject FireBoss;
    /// <summary>
    /// Start point of the shots fired from the boss. FlipLeft and FlipRight move it to the side the
    /// boss faces.
    /// </summary>
    public Transform gunTip;

    /// <summary>
    /// Seconds between shots in a phase. Shot x is scheduled at fireRate * x, so with 4 shots and
    /// 0.3 the shots go off at 0.3, 0.6, 0.9 and 1.2 s.
    /// </summary>
    public float fireRate;

    /// <summary>
    /// Seconds SpawmBeam waits before each beam attempt.
    /// </summary>
    public float timeSpawnBeam;

    /// <summary>
    /// Passed to the finish popup when the boss dies.
    /// </summary>
    public int numberStar = 0;

    /// <summary>
    /// Shots fired so far in the current phase, shared by all phases. Only the shot that brings it
    /// to numberShoot resets it and starts the next phase.
    /// </summary>
    private int indexCheck = 0;
    /// <summary>
    /// Position used by the current phase. Start sets it to stand1, and GetTempStand moves it
    /// forward.
    /// </summary>
    private Transform tempStand;
    /// <summary>
    /// HP at Start, used as the full value of the boss HP bar.
    /// </summary>
    private float maxHP = 0;

    /// <summary>
    /// Set for 0.5 s after a hit, so any hit in that window does nothing.
    /// </summary>
    private bool isHurt = false;
    /// <summary>
    /// Stops Death from running twice.
    /// </summary>
    private bool isDie = false;


    void Start()
    {
        // ActionStand1 reads tempStand without advancing it, so tempStand must be set before that
        // call.
        tempStand = stand1;
        maxHP = HP;

        DeactiveMotorPlatform();

        // Starts two coroutines by name. StopAllCoroutines in EndGame stops them.
        StartCoroutine(EncryptManager.decode("IAcITQogHxcLFwEbCkAzAAAKFhs="));
        StartCoroutine(EncryptManager.decode("MB8MWQwmEwQD"));

        // Starts the six-phase attack loop.
        ActionStand1();

        SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyRgAMFw=="));
    }


    /// <summary>
    /// Every timeSpawnBeam seconds, spawns a beam at a random x between stand1 and stand3, half the
    /// collider height above stand1, unless LevelManager.LimitBeam has reached 3. Each spawn raises
    /// LimitBeam by one, so spawning pauses at three until something lowers it.
    /// </summary>
    IEnumerator SpawmBeam()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeSpawnBeam);
            if (SingletonGame<LevelManager>.Instance.LimitBeam < 3)
            {
                float point = Random.Range(stand1.position.x, stand3.position.x);
                Vector3 fireBeamPos = new Vector3(point, stand1.position.y + collider2D.size.y / 2f);
                PoolUtils.Spawn(EncryptManager.decode("OC0ITww5"), fireBeamPos, Quaternion.identity);
                SingletonGame<LevelManager>.Instance.LimitBeam++;
            }
        }
    }

    /// <summary>
    /// On each physics step, while the player is alive, turns the boss to face the player: right
    /// when the boss is left of the player, and left when it is level with or right of them.
    /// </summary>
    IEnumerator CheckDirectionPlayer()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            {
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
    }

    /// <summary>
    /// Moves tempStand one step along stand1, stand3, fly1, fly2, fly3, stand2 and back to stand1,
    /// then returns it. A null value restarts at stand1, and a value outside that list is returned
    /// unchanged.
    /// </summary>
    private Transform GetTempStand()
    {
        {
            if (tempStand == null)
            {
                tempStand = stand1;
            }
            else if (tempStand == stand1)
            {
                tempStand = stand3;
            }
            else if (tempStand == stand3)
            {
                tempStand = fly1;
            }
            else if (tempStand == fly1)
            {
                tempStand = fly2;
            }
            else if (tempStand == fly2)
            {
                tempStand = fly3;
            }
            else if (tempStand == fly3)
            {
                tempStand = stand2;
            }
            else if (tempStand == stand2)
            {
                tempStand = stand1;
            }
        }
        return tempStand;
    }

    /// <summary>
    /// First phase. Jumps to tempStand without a tween and fires numberShoot skill1 shots from
    /// gunTip. The last shot calls ActionStand3.
    /// </summary>
    public void ActionStand1()
    {
        enemyTrans.position = tempStand.position;

        for (int x = 1; x <= numberShoot; x++)
        {
            // The delay is computed while the loop runs, so shot x fires fireRate * x seconds from
            // now. The callback itself does not read x.
            DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
            {
                SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                SetAnimationState(1, fireAnimation, false);
                BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
                // FlipFace is read when each shot fires, so the shot follows the boss's facing at
                // that moment.
                bullet.Move(FlipFace, bulletSpeed);
                indexCheck++;
                // Only the numberShoot-th shot gets here. Resetting first leaves the counter at 0
                // for the next phase.
                if (indexCheck == numberShoot)
                {
                    indexCheck = 0;
                    ActionStand3();
                }
            });
        }
    }

    /// <summary>
    /// Waits 1 s, jumps to the next stand (stand3 after stand1) and repeats the stand1 volley. The
    /// last shot starts ActionFly1.
    /// </summary>
    public void ActionStand3()
    {
        DOTween.Sequence().AppendInterval(1f).AppendCallback(() =>
        {
            enemyTrans.position = GetTempStand().position;
            for (int x = 1; x <= numberShoot; x++)
            {
                DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                {
                    SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                    SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                    SetAnimationState(1, fireAnimation, false);
                    BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
                    bullet.Move(FlipFace, bulletSpeed);
                    indexCheck++;
                    if (indexCheck == numberShoot)
                    {
                        indexCheck = 0;
                        ActionFly1();
                    }
                });
            }
        });
    }

    /// <summary>
    /// After a 1 s delay, glides for 0.5 s to the next point (fly1). It then fires two volleys at
    /// the same times, with skill2 shots from 1.5 above stand1 and from 1.5 above stand3 sent in
    /// opposite directions.
    /// </summary>
    public void ActionFly1()
    {
        Vector3[] paths = new Vector3[2];
        paths[0] = enemyTrans.position;
        paths[1] = GetTempStand().position;
        enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1).SetEase(Ease.Linear).OnComplete(delegate
        {
            {
                for (int x = 1; x <= numberShoot; x++)
                {
                    DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                        SetAnimationState(1, fireAnimation, false);
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill2, new Vector3(stand1.position.x, stand1.position.y + 1.5f), Quaternion.identity);
                        bullet.Move(false, bulletSpeed);
                    });
                }
                // Only this second volley counts shots, so the phase ends after numberShoot pairs
                // rather than 2 * numberShoot shots.
                for (int x = 1; x <= numberShoot; x++)
                {
                    DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                        SetAnimationState(1, fireAnimation, false);
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill2, new Vector3(stand3.position.x, stand3.position.y + 1.5f), Quaternion.identity);
                        bullet.Move(true, bulletSpeed);
                        indexCheck++;
                        if (indexCheck == numberShoot)
                        {
                            indexCheck = 0;
                            ActionFly2();
                        }
                    });
                }
            }
        });
    }

    /// <summary>
    /// Turns FireBoss on and, after a 1 s delay, glides for 1 s to fly2. It then fires numberShoot
    /// double-size skill3 shots that curve toward the player, and the last one starts ActionFly3.
    /// </summary>
    public void ActionFly2()
    {
        Vector3[] paths = new Vector3[2];
        paths[0] = enemyTrans.position;
        paths[1] = GetTempStand().position;
        FireBoss.SetActive(true);
        enemyTrans.DOPath(paths, 1f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1).SetEase(Ease.Linear).OnComplete(delegate
        {
            {
                for (int x = 1; x <= numberShoot; x++)
                {
                    DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                        SetAnimationState(1, fireAnimation, false);
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill3, gunTip.position, Quaternion.identity);
                        bullet.transform.localScale = Vector3.one * 2;
                        Vector3[] pathsBullet = new Vector3[3];
                        pathsBullet[0] = bullet.transform.position;
                        pathsBullet[1] = bullet_point.position;
                        // The player's position is read once here, so the shot flies to where the
                        // player stood when it was fired, not to where they move afterwards.
                        pathsBullet[2] = ControllerManager.GetSongoku().transform.position;
                        // Catmull-Rom path from the shot's start through bullet_point to that
                        // spot. On arrival it spawns an effect at the shot and removes the shot,
                        // and SetLookAt turns the shot to face along the path.
                        bullet.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime,
                            PathType.CatmullRom, PathMode.TopDown2D, 10, null).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bullet.transform.position, Quaternion.identity);
                                bullet.DestroyBullet();
                            }).SetLookAt(-1f);
                        indexCheck++;
                        if (indexCheck == numberShoot)
                        {
                            indexCheck = 0;
                            ActionFly3();
                        }
                    });
                }
            }
        });
    }

    /// <summary>
    /// Same as ActionFly2, but moves to fly3 and fires skill4. Its last shot starts ActionStand2.
    /// </summary>
    public void ActionFly3()
    {
        Vector3[] paths = new Vector3[2];
        paths[0] = enemyTrans.position;
        paths[1] = GetTempStand().position;
        FireBoss.SetActive(true);
        enemyTrans.DOPath(paths, 1f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1).SetEase(Ease.Linear).OnComplete(delegate
        {
            {
                for (int x = 1; x <= numberShoot; x++)
                {
                    DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                        SetAnimationState(1, fireAnimation, false);
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill4, gunTip.position, Quaternion.identity);
                        bullet.transform.localScale = Vector3.one * 2;
                        Vector3[] pathsBullet = new Vector3[3];
                        pathsBullet[0] = bullet.transform.position;
                        pathsBullet[1] = bullet_point.position;
                        pathsBullet[2] = ControllerManager.GetSongoku().transform.position;
                        bullet.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime,
                            PathType.CatmullRom, PathMode.TopDown2D, 10, null).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bullet.transform.position, Quaternion.identity);
                                bullet.DestroyBullet();
                            }).SetLookAt(-1f);
                        indexCheck++;
                        if (indexCheck == numberShoot)
                        {
                            indexCheck = 0;
                            ActionStand2();
                        }
                    });
                }
            }
        });
    }


    /// <summary>
    /// After a 1 s delay, glides for 0.5 s to stand2, shakes the camera and fires one skill2 shot
    /// each way from gunTip. It then fires numberShoot skill4 shots from fly1 or fly3 that curve
    /// through bullet_point to the player.
    /// </summary>
    public void ActionStand2()
    {
        Vector3[] paths = new Vector3[2];
        paths[0] = enemyTrans.position;
        paths[1] = GetTempStand().position;
        FireBoss.SetActive(true);
        enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1).SetEase(Ease.Linear).OnComplete(delegate
        {
            {
                SingletonGame<SmoothFollow>.Instance.ShakeCamera(0.5f);
                SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyTxUQFwYF"));
                SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                SetAnimationState(1, fireAnimation, false);
                BulletBoss bulletRight = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.identity);
                bulletRight.Move(true, bulletSpeed);
                BulletBoss bulletLeft = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.identity);
                bulletLeft.Move(false, bulletSpeed);

                Vector3[] flyPoints = { fly1.position, fly3.position };
                for (int x = 1; x <= numberShoot; x++)
                {
                    // The start point is chosen while the loop runs, before the delay. Integer
                    // Random.Range excludes its upper bound, so the index is 0 or 1.
                    Vector3 pos = flyPoints[Random.Range(0, flyPoints.Length)];
                    DOTween.Sequence().AppendInterval(fireRate * x).AppendCallback(() =>
                    {
                        SoundManager.Instance.PlaySound(EncryptManager.decode("FwoDcRIPHwkCRQ=="));
                        SetAnimationState(1, fireAnimation, false);
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill4, pos, Quaternion.identity);
                        Vector3[] pathsBullet = new Vector3[3];
                        pathsBullet[0] = bullet.transform.position;
                        pathsBullet[1] = bullet_point.position;
                        pathsBullet[2] = ControllerManager.GetSongoku().transform.position;
                        bullet.transform.DOPath(pathsBullet, bulletSpeed * timeShootFollow * Time.fixedDeltaTime,
                        PathType.CatmullRom, PathMode.TopDown2D, 10, null).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            PoolUtils.Spawn(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), bullet.transform.position, Quaternion.identity);
                            bullet.DestroyBullet();
                        }).SetLookAt(-1f);

                        indexCheck++;
                        if (indexCheck == numberShoot)
                        {
                            indexCheck = 0;
                            // ActionStand1 does not advance tempStand, so this call moves it from
                            // stand2 back to stand1 before the loop starts over.
                            GetTempStand();
                            ActionStand1();
                        }
                    });
                }
            }
        });
    }

    private void FlipLeft()
    {
        FlipFaceAsisX(false);
        // Puts gunTip 0.51 units to the side the boss faces and keeps its height.
        gunTip.localPosition = new Vector3(-0.51f, gunTip.localPosition.y);
    }

    private void FlipRight()
    {
        FlipFaceAsisX(true);
        gunTip.localPosition = new Vector3(0.51f, gunTip.localPosition.y);
    }

    /// <summary>
    /// Applies one hit: plays the hit sound and animation on track 1, subtracts the player's attack
    /// from HP and updates the HP bar. For example, HP 100 and attack 30 shows 70 of 100. At 0 or
    /// less it also calls Death.
    /// </summary>
    private void Hurt()
    {
        if (isHurt == false)
        {
            SoundManager.Instance.PlaySound(EncryptManager.decode("FQoyRhQWAg=="));
            isHurt = true;
            SetAnimationState(1, hitAnimation, false);
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                isHurt = false;
            });
            HP -= ControllerManager.GetSongoku().attack;
            if (HP <= 0)
            {
                SingletonGame<BossHP>.Instance.Show(HP, maxHP);
                Death();
            }
            else
            {
                SingletonGame<BossHP>.Instance.Show(HP, maxHP);
            }
        }
    }

    /// <summary>
    /// Removes every BulletBoss in the scene, plays the death animation on track 0 and ends the
    /// level through EndGame. Two seconds later it shows the finish popup and destroys the boss.
    /// </summary>
    private void Death()
    {
        if (isDie == false)
        {
            BulletBoss[] clones = FindObjectsOfType<BulletBoss>();
            if (clones.Length > 0)
            {
                for (int i = 0; i < clones.Length; i++)
                {
                    PoolUtils.Despawn(clones[i].transform);
                }
            }

            isDie = true;
            SetAnimationState(0, deathAnimation, false);
            ActiveMotorPlatform();
            EndGame();
            // This sequence is created after EndGame, so DOTween.KillAll there does not cancel
            // this delay.
            DOTween.Sequence().AppendInterval(2).AppendCallback(() =>
            {
                SingletonGame<UIMainManager>.Instance.ShowPopupFinishBoss(numberStar);
                Destroy(gameObject);
            });
        }
    }

    /// <summary>
    /// A hit from a fighting box or a player bullet spawns an effect half the collider height above
    /// the boss position and calls Hurt. Player bullets are also returned to the pool.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(Tags.BOX_FIGHTING))
        {
            PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
            Hurt();
        }
        else
        {
            if (col.CompareTag(Tags.BULLET_PLAYER))
            {
                PoolUtils.Spawn<BulletBoss>(EncryptManager.decode("OCoLSAQHAjgoHQcXVw=="), new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
                PoolUtils.Despawn(col.transform);
                Hurt();
            }
        }
    }

    public void EndGame()
    {
        // Passing false kills running tweens without completing them. This stops every pending shot
        // and path, not only this boss's, before its callback fires.
        DOTween.KillAll(false);
        // Stops the coroutines started in Start.
        StopAllCoroutines();
        SingletonGame<ControllerManager>.Instance.EndLevel();
    }
}
