using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does nothing.
/// </summary>
public class MainScenesItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
