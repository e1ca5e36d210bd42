/*
 * Runs a level scene as its singleton. It sets up touch control, the camera and sounds, and
 * activates ice walls one after another. It also decides from a server count whether to show an ad
 * on game over. PlayerDead ends active items, records the score, mutes or dims sounds and, after
 * two seconds, opens either the revive panel or the game over panel. Revive consumes a
 * second-chance item and restarts the player, enemies, timer, camera and spawner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other scripts to reach this scene's manager.
    /// </summary>
    public static GameManager Instance = null;

    public string levelName;
    public Sound soundtrack;
    public GameObject playerPrefab;
    public Transform mainCamera;
    public GameObject sounds;
    public GameObject hitParticle;
    /// <summary>
    /// Key into GameStateManager.ownedItems for the item that grants a revive.
    /// </summary>
    public string secondChanceInd;
    public GameObject useItemPanel;
    public GameObject gameOverPanel;
    public GameObject blackOverlay;
    public GameObject counter;

    [HideInInspector]
    public UIImageButton iceWallButton;
    [HideInInspector]
    public GameObject openedWindow;
    [HideInInspector]
    public bool shieldActive;
    [HideInInspector]
    public bool playerDead;
    [HideInInspector]
    public int enemyDead, fishes, score;

    public List<GameObject> iceWalls = new List<GameObject>();
    public TouchEvents touchEvent = new TouchEvents();
    bool showAd;
    /// <summary>
    /// Static, so the count of skipped ad chances survives scene reloads.
    /// </summary>
    static int toNotShow;

    int adShowCount;
    void Awake()
    {
        // Resets the time scale in case a previous scene left the game paused.
        Time.timeScale = 1f;
        Instance = this;
        touchEvent.InitControl();

        useItemPanel.SetActive(false);
        gameOverPanel.SetActive(false);

        if (mainCamera == null)
        {
            try
            {
                // A missing tagged camera is swallowed, which leaves mainCamera null for the sound
                // lookup below.
                mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
            }
            catch { }
        }

        if (sounds == null)
        {
            Transform soundSection = Custom.SearchHierarchyForBone(mainCamera, "Sounds");
            if (soundSection != null)
                sounds = soundSection.gameObject;
        }
    }

    void Start()
    {
        // Sound defaults to on the first time it is read.
        if (!ES2.Exists("sound"))
            ES2.Save(true, "sound");
        soundtrack.ChangeSoundState(ES2.Load<bool>("sound"));
        StartCoroutine("IceWalls");
        StartCoroutine(PrepareAds());
    }

    /// <summary>
    /// Asks the ad server how many chances to skip between ads. For example, a reply of "2" gives
    /// no ad on the first two calls, with toNotShow going 0 to 1 to 2; on the third call the
    /// counter resets to 0 and an ad is shown.
    /// </summary>
    IEnumerator PrepareAds(bool cache = false)
    {
        WWW www = new WWW(GameStateManager.adURL + "?area=gameover&id=" + GameStateManager.deviceId);
        yield return www;

        try
        {
            // An error, an empty reply, "false" or a parse failure in the catch below all turn the
            // ad off for this round.
            if (www.error == null && !String.IsNullOrEmpty(www.text) && www.text != "false")
            {
                adShowCount = int.Parse(www.text);
                if (toNotShow < adShowCount)
                {
                    toNotShow++;
                    showAd = false;
                }
                else
                {
                    toNotShow = 0;
                    showAd = true;

                    // The revive path passes cache so interstitials are loaded immediately;
                    // otherwise loading is staggered.
                    if (!cache)
                        CallAds();
                    else
                        CacheAds();
                }
            }
            else
                showAd = false;
        }
        catch
        {
            showAd = false;
        }
    }

    void CallAds()
    {
        // The delays of 2, 3 and 4 seconds make Chartboost's Init run before its caching.
        Admob.Instance.Invoke("CacheInterstitial", 2f);
        ChartboostAd.Instance.Invoke("Init", 3f);
        ChartboostAd.Instance.Invoke("CacheInterstitial", 4f);
    }

    void CacheAds()
    {
        Admob.Instance.CacheInterstitial();
        ChartboostAd.Instance.Invoke("CacheInterstitial", 2f);
    }

    void Update()
    {
        touchEvent.InGameTouchCtrl();
    }

    /// <summary>
    /// Activates walls in list order, one per frame. When the next wall is still inactive it waits
    /// two extra frames, so fresh walls appear three frames apart.
    /// </summary>
    public IEnumerator IceWalls()
    {
        for (int i = 0; i < iceWalls.Count; i++)
        {
            iceWalls[i].SetActive(true);

            if (i + 1 < iceWalls.Count && !iceWalls[i + 1].activeSelf)
            {
                yield return null;
                yield return null;
            }
            yield return null;
        }
    }

    public void UpdateFishes()
    {
        fishes += 10;
        Fishes.Instance.UpdateFishes(fishes);
    }

    /// <summary>
    /// Started when the player dies.
    /// </summary>
    public IEnumerator PlayerDead()
    {
        FollowUser.Instance.TrackEvent("Player Dead", "Player Dead", "Player fall right now", 6);
        playerDead = true;
        FallZone.Instance.PlayerDead();

        foreach (UseItem i in Items.Instance.itemScripts)
        {
            // A zero wait plus a direct ActivateItem call ends every running power-up at once.
            i.waitTime = 0f;
            i.ActivateItem();
        }

        score = Custom.Float2Time(Timer.Instance.timer);
        Sound[] sounds = FindObjectsOfType(typeof(Sound)) as Sound[];

        foreach (Sound s in sounds)
        {
            if (s != null)
            {
                if (s.process == Sound.ProcessType.Normal)
                    s.StopSound();
                else if (s.process == Sound.ProcessType.ChangeVolumeOnPlayerDied)
                    s.SetVolume(0.2f);
            }
        }

        // The two-second pause lets the death play out before the ad and the panels appear.
        yield return new WaitForSeconds(2f);
        if (showAd)
            ChartboostAd.Instance.ShowInterstitial();
        blackOverlay.SetActive(true);

        // The revive panel is offered only while at least one second-chance item is owned.
        if (GameStateManager.ownedItems[secondChanceInd] > 0)
        {
            useItemPanel.SetActive(true);
        }
        else
        {
            gameOverPanel.SetActive(true);
        }
    }

    public void Revive()
    {
        FollowUser.Instance.TrackEvent("Revive Used", "Revive Used", "Player used revive", 7);
        // Prepares the ad decision for the next death, caching ads instead of loading them on
        // delays.
        StartCoroutine(PrepareAds(true));
        counter.SetActive(false);
        blackOverlay.SetActive(false);

        playerDead = false;
        Sound[] sounds = FindObjectsOfType(typeof(Sound)) as Sound[];
        foreach(Sound s in sounds)
        {
            if (s != null && s.process == Sound.ProcessType.ChangeVolumeOnPlayerDied)
                s.SetVolume(GameStateManager.volume);
        }


        // Consumes one second-chance item and saves the new count.
        GameStateManager.UpdateItem(secondChanceInd, -1);
        FriendScore.Instance.Revive();
        EnemyAI[] es = FindObjectsOfType(typeof(EnemyAI)) as EnemyAI[];
        foreach (EnemyAI e in es)
        {
            StartCoroutine(e.Revive());
        }
        // The new player is placed at the prefab's local position and rotation, which serve as the
        // spawn pose.
        GameObject p = (GameObject)Instantiate(playerPrefab, playerPrefab.transform.localPosition, playerPrefab.transform.localRotation);
        p.GetComponent<PlayerControl>().enabled = true;
        Timer.Instance.Revive();
        CameraMovement.Instance.Revive();
        StartCoroutine(SpawnControl.Instance.Revive());
    }

    IEnumerator WaitForSpawn()
    {
        yield return new WaitForSeconds(0.2f);
    }
}
