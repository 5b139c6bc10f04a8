/*
 * Shows frames per second in a red, 40-point label. The value is recounted each updateInterval
 * seconds of real time.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
public float updateInterval = 0.5f;

private double lastInterval;
private int frames;
private float fps;
public bool isAppDebug;

private void Start()
{
lastInterval = Time.realtimeSinceStartup;
frames = 0;
}

private void OnGUI()
{
GUIStyle guiStyle = new GUIStyle
{
fontSize = 40
};
guiStyle.normal.textColor = new Color(1f, 0f, 0f, 1f);
GUILayout.Label("FPS: " + fps.ToString("f2"), guiStyle, new GUILayoutOption[0]);
}

private void Update()
{
frames++;
float realtimeSinceStartup = Time.realtimeSinceStartup;
if (realtimeSinceStartup > lastInterval + updateInterval)
{
// Example: 30 frames over 0.5 s gives 60. Real time is used, so timeScale does not change the
// result.
fps = (float)(frames / (realtimeSinceStartup - lastInterval));
frames = 0;
lastInterval = realtimeSinceStartup;
}
}
}
