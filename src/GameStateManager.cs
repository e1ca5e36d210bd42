using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameStateManager : MonoBehaviour
{
    [SerializeField]
    public ItemList itemAsset;

    [Serializable]
    public class Chapter
    {
        public string level;
        public float timeLimit;
        public int defeatLimit;
        public bool opened;
    }

    public List<Chapter> levelLimits = new List<Chapter>();

    public static string username = string.Empty;
    public static List<Item> allItems = new List<Item>();
    public static Dictionary<string, Item> items = new Dictionary<string, Item>();
    public static Dictionary<string, int> ownedItems = new Dictionary<string, int>();
    public static Dictionary<string, string> userinfo = new Dictionary<string, string>();
    public static int currentLanguageInd = 0;
    public static int currentGraphicInd = 0;
    public static Texture picture;
    public static string levelLoaded = string.Empty;
    public static float volume;
    public static bool isMatched = false;
    public static string deviceId = string.Empty;
    public static string adURL = "http://www.gamestudio.example/polar/ads.php";
    public static string secretKey = "YOUR_SECRET_KEY";
    public static string userMail = string.Empty;

    int retries;
    public string version = "1.0";
    public string updateUrl = "http://www.gamestudio.example/askUpdate.php";
    public static GameStateManager Instance;
    public static bool hasUpdate = false;
    public static string marketUrl = string.Empty;
    public static Dictionary<string, Chapter> limits = new Dictionary<string, Chapter>();

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        hasUpdate = false;
        marketUrl = string.Empty;

        if (levelLimits.Count > 0)
            foreach (Chapter c in levelLimits)
                if (!limits.ContainsKey(c.level))
                    limits.Add(c.level, c);

        if (!ES2.Exists("volume"))
        {
            ES2.Save(0.7f, "volume");
            volume = 0.7f;
        }
        else
            volume = ES2.Load<float>("volume");

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1f;        
        currentLanguageInd = 0;
        currentGraphicInd = 0;

        if (ES2.Exists("graphics"))
        {
            currentGraphicInd = ES2.Load<int>("graphics");
        }
        else
        {
            ES2.Save(0, "graphics");
            currentGraphicInd = 0;
        }

        allItems = new List<Item>();
        items = new Dictionary<string, Item>();
        ownedItems = new Dictionary<string, int>();
        userinfo = new Dictionary<string, string>();
        allItems = itemAsset.Items;

        if (!ES2.Exists("ownedItems", Db.es2settings))
        {
            foreach (Item i in itemAsset.Items)
            {
                items.Add(i.index, i);
                ownedItems.Add(i.index, 5);
            }
            ES2.Save<string, int>(ownedItems, "ownedItems", Db.es2settings);
        }
        else
        {
            foreach (Item i in itemAsset.Items)
            {
                items.Add(i.index, i);
            }
            ownedItems = ES2.LoadDictionary<string, int>("ownedItems", Db.es2settings);
        }

        if (ES2.Exists("userinfo", Db.es2settings))
        {
            userinfo = ES2.LoadDictionary<string, string>("userinfo", Db.es2settings);
            if (int.Parse(userinfo["survivalTime"]) == 0)
            {
                if (!ES2.Exists("rateFish", Db.es2settings) || !ES2.Exists("inviteFish", Db.es2settings) || !ES2.Exists("freeFish", Db.es2settings))
                    if (int.Parse(userinfo["fishes"]) > 20000)
                        UpdateUserInfo("fishes", "20000");
            }
        }
        else
        {
            userinfo.Add("name", string.Empty);
            userinfo.Add("fishes", "0");
            userinfo.Add("survivalTime", "0");
            userinfo.Add("kills", "0");
            userinfo.Add("Level1", "0");
            userinfo.Add("Level2", "0");
            userinfo.Add("Level3", "0");
            userinfo.Add("Level4", "0");
            userinfo.Add("L1", "0");
            userinfo.Add("L2", "0");
            userinfo.Add("L3", "0");
            userinfo.Add("L4", "0");
            ES2.Save<string, string>(userinfo, "userinfo", Db.es2settings);
        }

        currentLanguageInd = Localization.instance.langInd;
        if (ES2.Exists("graphics"))
        {
            currentGraphicInd = ES2.Load<int>("graphics");
        }
        if (!string.IsNullOrEmpty(userinfo["name"]))
            username = userinfo["name"];

        if (!ES2.Exists("updateTime"))
        {
            StartCoroutine("CheckUpdate");
        }
        else
        {
            DateTime now = DateTime.Now;
            DateTime lastUpdate = DateTime.Parse(ES2.Load<string>("updateTime"));
            double elapsedTime = (now - lastUpdate).TotalSeconds;

            if (elapsedTime >= 43200d)
                StartCoroutine("CheckUpdate");
            else if(ES2.Exists("hasUpdate") && ES2.Exists("marketUrl"))
            {
                hasUpdate = ES2.Load<bool>("hasUpdate");
                marketUrl = ES2.Load<string>("marketUrl");
            }
            else
            {
                hasUpdate = false;
                marketUrl = string.Empty;
            }
        }
    }

    IEnumerator CheckUpdate()
    {
        Debug.Log("baktim");
        string version = Instance.version;

        WWWForm form = new WWWForm();
        form.AddField("gameId", 1);
        form.AddField("v", version);

        string platform = string.Empty;

#if UNITY_ANDROID
        platform = "android";
#elif UNITY_IPHONE
        platform = "ios";
#elif UNITY_WINPHONE8
        platform = "wp8";
#endif
        if (string.IsNullOrEmpty(platform))
            yield break;

        form.AddField("p", platform);

        WWW www = new WWW(updateUrl, form);
        yield return www;

        if (www.error != null)
        {
            retries++;
            if (retries < 4)
                yield return StartCoroutine("CheckUpdate");
            else
                yield break;
        }
        else
        {
            ES2.Save(DateTime.Now.ToString(), "updateTime");
            retries = 0;

            if (!string.IsNullOrEmpty(www.text) && www.text != "false" && www.text != "0")
            {
                hasUpdate = true;
                marketUrl = www.text;
            }
            else
            {
                hasUpdate = false;
                marketUrl = string.Empty;
            }

            ES2.Save(hasUpdate, "hasUpdate");
            ES2.Save(marketUrl, "marketUrl");
        }

        yield return null;
    }

    public static void UpdateUserInfo(string tag, string val)
    {
        userinfo[tag] = val;
        ES2.Save<string, string>(userinfo, "userinfo", Db.es2settings);
    }

    public static void UpdateItem(string ind, int val)
    {
        ownedItems[ind] += val;
        ES2.Save<string, int>(ownedItems, "ownedItems", Db.es2settings);
    }
}
