/*
 * Steers a single ant in the Level_3_YeWai level. Awake registers the ant in the level's antList
 * and OnDestroy removes it; the level uses that list to cap how many ants are alive. Each Update,
 * until SetFall(true) is called, runs one of three steering methods. Each of them turns the ant
 * and sets the velocity of its Food component's rig. Update then picks the next state from the
 * ant's distance to the hole. Reaching home destroys the ant.
 */
using Demo.HoleCore;
using Demo.Levels;
using GameFreamwork;
using System.Collections.Generic;
using UnityEngine;

public class AntsController : MonoBehaviour
{
    public enum State
    {
        觅食,//向肉移动
        回家,//向蚂蚁巢移动
        逃离//向远处移动
    }
    public State state;
    public float walkSpeed = 1;
    public float runSpeed = 3;
    public float awareRadius = 2;
    public float safeRadius = 3;
    private Transform home;
    private Transform meat;
    private Transform hole;
    private float moveSpeed = 1;
    private bool isFall;
    private bool isBack;
    private Level_3_YeWai level;
    private Food food;

    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        food = GetComponent<Food>();
        // This component needs the current level to be a Level_3_YeWai: otherwise the as cast
        // gives null and the Add below throws.
        level = LevelManager.Instance.curLevel as Level_3_YeWai;
        level.antList.Add(this);
    }
    private void OnDestroy()
    {
        level.antList.Remove(this);
    }
    void Start()
    {
        hole = LevelManager.Instance.holeController.holeCenter;
        home = level.home;
        meat = level.meet;
        // Starts at walking speed. Only 逃离 and the no-meat branch in Update set it to runSpeed,
        // and nothing shown sets it back.
        moveSpeed = walkSpeed;
        state = State.觅食;
    }


    void Update()
    {
        if (!isFall)
        {
            // With the meat gone, the state is forced to 回家 before the switch on every frame. So
            // even if the hole checks below pick 逃离, the ant still heads home at run speed on the
            // next frame.
            if (!level.HaveMeat)
            {
                state = State.回家;
                moveSpeed = runSpeed;
                animator.speed = 1;
            }
            switch (state)
            {
                case State.觅食:
                    觅食();
                    break;
                case State.回家:
                    回家();
                    break;
                case State.逃离:
                    逃离();
                    break;
            }
            // The two radii form a band. Example: with holeRadius 1, awareRadius 2 and safeRadius
            // 3, the ant flees within 3 of the hole centre and resumes beyond 4. Between 3 and 4
            // it keeps whatever state it had. The new state only takes effect next frame, because
            // the switch has already run.
            if (Vector3.Distance(transform.position, hole.transform.position) <= LevelManager.Instance.holeController.holeRadius + awareRadius)
            {
                // Fleeing marks the ant as returning, so once it is safe it goes home rather than
                // back to the meat.
                isBack = true;
                state = State.逃离;
            }
            if (Vector3.Distance(transform.position, hole.transform.position) >= LevelManager.Instance.holeController.holeRadius + safeRadius)
            {
                if (isBack)
                    state = State.回家;
                else
                    state = State.觅食;
            }
        }

    }
    /// <summary>
    /// 向着肉移动
    /// </summary>
    private void 觅食()
    {
        Vector3 dir = meat.transform.position - transform.position;
        dir.Normalize();
        // y is cleared so the ant only turns and moves on the horizontal plane.
        dir.y = 0;
        transform.rotation = Quaternion.LookRotation(dir);
        food.rig.velocity = dir * moveSpeed;
        animator.speed = 0.7f;
        // Getting within 0.2 of the meat only sets isBack. The switch to 回家 comes from Update's
        // safe-distance check, so it happens only while the ant is far enough from the hole.
        if (Vector3.Distance(transform.position, meat.transform.position) <= 0.2f)
        {
            isBack = true;
        }
    }
    /// <summary>
    /// 回家
    /// </summary>
    private void 回家()
    {
        Vector3 dir = home.transform.position - transform.position;
        dir.Normalize();
        dir.y = 0;
        transform.rotation = Quaternion.LookRotation(dir);
        food.rig.velocity = dir * moveSpeed;
        if (Vector3.Distance(transform.position, home.transform.position) <= 0.5f)
        {
            // Destroying the ant also runs OnDestroy, which removes it from the level's antList
            // and frees a spawn slot.
            Dead();
        }
    }
    /// <summary>
    /// 逃离类似于吃烤肉后，蚂蚁在地板上
    /// </summary>
    private void 逃离()
    {
        moveSpeed = runSpeed;
        animator.speed = 1;
        // Points from the hole centre to the ant, so the ant moves straight away from the hole.
        Vector3 dir = transform.position - hole.transform.position;
        dir.Normalize();
        dir.y = 0;
        transform.rotation = Quaternion.LookRotation(dir);
        food.rig.velocity = dir * moveSpeed;

    }
    /// <summary>
    /// 是否掉落
    /// </summary>
    /// <param name="value"></param>
    public void SetFall(bool value)
    {
        // While isFall is true, Update skips all steering and state changes, so the last velocity
        // set here is no longer updated.
        isFall = value;
    }
    public void Dead()
    {

        Destroy(gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        // Matched by GameObject name, so renaming that trigger object stops ants from being marked
        // as fallen.
        if (other.name == "Food Touch Trigger / Magnet")
        {
            SetFall(true);
        }
    }
}
