/*
 * Facebook wrapper whose initialization only writes a log line, while login, event logging and the
 * init callback have empty bodies.
 */
using UnityEngine;

public class FacebookSdk : MonoBehaviour
{
    public void InitFacebookSdk()
    {
        Debug.Log("FacebookSdk...");
    }

    private void InitCallback()
    {
    }

    public void LoginFacebook()
    {
    }

    public void LogAppCustomEvent(string evenName)
    {
    }
}
