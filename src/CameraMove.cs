/*
 * Shakes the camera's local position in two ways: a stepped jitter in Update, or a DOTween shake.
 * Init records the rest position, picks a step count and starts the jitter. Update then offsets
 * the camera each time the cooldown passes and puts it back at the rest position on the final
 * step. While no jitter runs, Update keeps copying the current position as the new rest point.
 * Awake sets the static instance, so the last one to wake is the one used.
 */
using UnityEngine;
using DG.Tweening;

public class CameraMove : MonoBehaviour
{
    private Vector3 _currentPosition;
    private float _shakeCD = 0.002f;
    private float _shakeTime = 0;
    public bool _isShake = false;
    private int _shakeCount = -1;
    public static CameraMove instance;
    private void Awake()
    {
        instance = this;
    } 
    void Start()
    {
        _isShake = false;
    }

    /// <summary>
    /// Rest position is captured at start. A shake runs a random count of minCount to maxCount
    /// minus one steps.
    /// </summary>
    public void Init(int minCount= 20,int maxCount = 30)
    {
        _isShake = false;
        _currentPosition = transform.localPosition;
        // Integer Random.Range excludes maxCount. With a count of 20, steps 19 down to 2 apply
        // random offsets (18 moves), and step 1 snaps back with zero offset.
        _shakeCount = Random.Range(minCount, maxCount);
        _isShake = true;
    }

    /// <summary>
    /// Resumes the jitter without resetting the count or the rest position. If the count is already
    /// zero, Update moves nothing.
    /// </summary>
    public void SetShake(bool _vibrations = true)
    {
        _isShake = true;
    }

    void Update()
    {
        if (_isShake)
        {
            // _shakeCD is 0.002 s, so in practice this allows one step per frame.
            if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
            {
                _shakeCount--;
                // The same offset, from -0.04 to 0.02, is added to all three axes through
                // Vector3.one, so the camera moves along a diagonal and more often toward
                // negative.
                float _offset = Random.Range(-0.04f, 0.02f);
           
                if (_shakeCount == 1)
                {
                   
                    _offset = 0;
                    _isShake = false;
                }
                _shakeTime = Time.time;
                transform.localPosition = _currentPosition + Vector3.one * _offset;
            }
        }
        else
        {
            // Keeps the rest point current while idle, so a later SetShake jitters around wherever
            // the camera is at that time.
            _currentPosition = transform.localPosition;
        }
     
    }
    /// <summary>
    /// 相机震动
    /// </summary>
    /// <param name="_range">角度</param>
    /// <param name="_time">震动时间</param>
    public void CameraVibrations(int _range =50,float _time = 1.7f)
    { 
        // Shakes only X and Y with a strength of 0.2, passes _range to DOShakePosition as vibrato,
        // and runs independently of the Update jitter.
        Vector3 scale = new Vector3(1, 1, 0) * 0.2f; 
        transform.DOShakePosition(_time, scale, _range);
    }

}
