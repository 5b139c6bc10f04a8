/*
 * Flies a pooled AI bullet along an arc from its position to a target point. Init sets a
 * horizontal speed from the distance, then derives the vertical launch speed and pitch so the top
 * of the arc comes halfway through the flight, and sets moveBool. Update then moves and tilts the
 * bullet each frame until it drops below the target's height, where it plays a sound, may spawn an
 * effect and returns to the pool. OnTriggerEnter ends the flight early on obstacles or boundaries,
 * but only when index is 2.
 */
using Enums;
using System;
using UnityEngine;

public class Parabola : MonoBehaviour
{

    [Header("移动速度")]
    private float speed = 10f;

    [Header("重力加速度")]
    const float g = 9.8f;

    [Header("目标点")]
    public Vector3 target;


    float verticalSpeed; //垂直初速度 
    Vector3 moveDirection;//移动方向向量  
    float angleSpeed; //角度需要变化的速度  
    float angle;     //从抛物线角度来看，向上为负

    public bool moveBool;

    public AiBullet aiBullet;
    int index;

    float des;

    public void Init(int _index, Vector3 _target)
    {
        index = _index;
        target = _target;


        des = (this.transform.position - target).magnitude;
        // Speed rises with distance in steps; for example des 4.5 gives 2.5, and anything over 10
        // gives 5.5.
        if (des <= 1)
        {
            speed = 0.7f;
        }
        else if (des > 1 & des <= 2)
        {
            speed = 1.5f;
        }
        else if (des > 2 & des <= 4)
        {
            speed = 2f;
        }
        else if (des > 4 & des <= 5)
        {
            speed = 2.5f;
        }
        else if (des > 5 & des <= 6)
        {
            speed = 3f;
        }
        else if (des > 6 & des <= 7)
        {
            speed = 3.5f;
        }
        else if (des > 7 & des <= 8)
        {
            speed = 4f;
        }
        else if (des > 8 & des <= 9)
        {
            speed = 4.5f;
        }
        else if (des > 9 & des <= 10)
        {
            speed = 5f;
        }
        else
        {
            speed = 5.5f;
        }

        time = 0;

        // Half of the flight time at the chosen horizontal speed; for example distance 6 at speed
        // 3 gives upTime 1, so the whole flight takes 2 seconds.
        var upTime = Vector3.Distance(this.transform.position, target) / speed / 2;//上升下落的时间

        // Gravity cancels this speed after exactly upTime, so with upTime 1 it is 9.8.
        verticalSpeed = g * upTime;

        this.transform.LookAt(target);


        // The launch pitch is the arctangent of vertical over horizontal speed, and it is negated
        // in eulerAngles so the nose points up.
        double hudu = Math.Atan(verticalSpeed / speed);//反正切计算角度 弧度
        angle = (float)(180 / Math.PI * hudu);//弧度转角度....   角度和速度有关系.....

        this.transform.eulerAngles = new Vector3(-angle, this.transform.eulerAngles.y, this.transform.eulerAngles.z);

        // The pitch turns at this rate, so it is level at the top of the arc and keeps turning
        // down after it.
        angleSpeed = angle / upTime;
        moveDirection = target - this.transform.position;

        moveBool = true;

    }
    float time;
    // Update is called once per frame
    void Update()
    {
        if (moveBool && !PlayerControl.instance.stopBool)
        {
            // The landing test compares against the target's height and runs before this frame's
            // movement.
            if (this.transform.position.y < target.y)//下降到和发射点同样的高度
            {
                SoundManager.instance.Play(Enums.SoundId.bomb);
                if (aiBullet.index == 2)
                {
                    EfPool.instance.CreateItem(9, target, null, (int)aiBullet.atk);
                }
                if (aiBullet.index == 5)
                {
                    EfPool.instance.CreateItem(24, target, null, (int)aiBullet.atk);
                }

                moveBool = false;
                AiBulletPool.instance.itemList.Remove(aiBullet);
                aiBullet.restore();
                moveBool = false;

            }
            time += Time.deltaTime;//时间

            // Positive while rising, zero at upTime, negative while falling.
            var speed1 = verticalSpeed - g * time;//速度计算

            this.transform.Translate(moveDirection.normalized * speed * Time.deltaTime, Space.World);

            this.transform.Translate(Vector3.up * speed1 * Time.deltaTime, Space.World);//高速度的计算

            var eulerAngleX = -angle + angleSpeed * time;//角度计算

            this.transform.eulerAngles = new Vector3(eulerAngleX, this.transform.eulerAngles.y, this.transform.eulerAngles.z);//需要赋值 

        }



    }

    private void OnTriggerEnter(Collider other)
    {
        // Tags are compared with the Obst enum names.
        if (other.gameObject.tag == Obst.Obstacle.ToString() | other.gameObject.tag == Obst.Boundary.ToString())
        {
            if (index == 2)
            {
                SoundManager.instance.Play(Enums.SoundId.bomb);
                var point = other.bounds.ClosestPoint(this.transform.position);

                EfPool.instance.CreateItem(9, point, null, (int)aiBullet.atk);


                moveBool = false;
                AiBulletPool.instance.itemList.Remove(aiBullet);
                aiBullet.restore();
            }

        }
    }
}
