/*
 * Receives login and video-ad callback strings, and the ad callback parses its argument as a bool.
 */
using UnityEngine;
using GameFreamwork;

public class UserData : MonoBehaviour
{
    public void onLogin(string userId)
    {

    }
    public void onVideoAdCallback(string coundReward)
    {
        bool.Parse(coundReward);
    }
}
