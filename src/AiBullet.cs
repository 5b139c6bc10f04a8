using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;

/// <summary>
/// 子弹. With a Parabola (shells) the arc moves it; otherwise it flies straight to its end point and
/// blasts there, or as a grenade (explodeTime frames above 0) waits there until its time is up. A
/// blast on touching the hero hurts him: a shot's box meets his body, a grenade's his slide.
/// </summary>
public class AiBullet : Pooled_BehaviorUnit
{
    [Header("子弹ID")]
    public int index;

    [Header("攻击力")]
    public float atk;

    [Header("抛物线")]
    public Parabola parabola;

    Vector3 endPos;
    float speed;
    int explodeTime;
    int time;

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {
        if (parabola != null || PlayerControl.instance.stopBool)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, endPos, speed * Time.deltaTime);
        if (explodeTime > 0)
        {
            time++;
            if (time >= explodeTime)
            {
                Blast(false);
            }
        }
        else if ((transform.position - endPos).magnitude <= 0.01f)
        {
            Blast(false);
        }
    }

    public void Init(int _index, Vector3 _end, int _atk, float _speed, int _explodeTime)
    {
        index = _index;
        atk = _atk;
        endPos = _end;
        speed = _speed;
        explodeTime = _explodeTime;
        time = 0;
        if (parabola != null)
        {
            parabola.Init(_index, _end);
        }
    }

    /// <summary>
    /// A shot that meets the hero's body blasts on him.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Enums.Obst.Player.ToString()))
        {
            Blast(true);
        }
    }

    /// <summary>
    /// 爆炸; _hitPlayer when the hero touched it.
    /// </summary>
    public void Blast(bool _hitPlayer)
    {
        SoundManager.instance.Play(Enums.SoundId.bomb);
        EfPool.instance.CreateItem(22, transform.position);
        if (_hitPlayer)
        {
            PlayerControl.instance.ReduceBloodVolume(atk);
        }
        AiBulletPool.instance.itemList.Remove(this);
        restore();
    }
}
