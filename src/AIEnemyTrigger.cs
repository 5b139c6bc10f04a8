using UnityEngine;

public class AIEnemyTrigger : MonoBehaviour
{
    public AIEnemy aiEnemy;

    //怪物和墙体之间的距离
    [Header("距离障碍物多远")]
    private float desObst = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        
    }

 
}
