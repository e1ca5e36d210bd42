// Stand-ins for the online services, which are not rebuilt: analytics (FollowUser), Facebook
// (FBConnect, FriendScore) and ads (Admob, ChartboostAd). Each prints what it would send.
using UnityEngine;

namespace Facebook
{
    // The scripts import this namespace; the stand-ins below are called without it.
}

public class FollowUser : MonoBehaviour
{
    public static FollowUser Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void TrackScreen(string screenName)
    {
        Debug.Log("Analytics screen: " + screenName);
    }

    public void TrackEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics event: " + category + " / " + action + " / " + label + " / " + value);
    }
}

/// <summary>
/// Signs in a second after start; the user picture is a blank texture.
/// </summary>
public class FBConnect : MonoBehaviour
{
    public static FBConnect Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Invoke("SignIn", 1f);
    }

    void SignIn()
    {
        Debug.Log("Facebook: signed in");
        GameStateManager.picture = new Texture();
    }

    public void Challange(bool invite)
    {
        Debug.Log("Facebook: friends invite " + invite);
    }
}

public class FriendScore : MonoBehaviour
{
    public static FriendScore Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Revive()
    {
        Debug.Log("Facebook: friends' scores asked again after revive");
    }
}

public class Admob : MonoBehaviour
{
    public static Admob Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CacheInterstitial()
    {
        Debug.Log("Admob: cache interstitial");
    }
}

public class ChartboostAd : MonoBehaviour
{
    public static ChartboostAd Instance;
    public int shown;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
        Debug.Log("Chartboost: init");
    }

    public void CacheInterstitial()
    {
        Debug.Log("Chartboost: cache interstitial");
    }

    public void ShowInterstitial()
    {
        shown++;
        Debug.Log("Chartboost: show interstitial");
    }
}
