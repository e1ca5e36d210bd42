/*
 * Builds the two scenes in code in place of scene files. Register gives Host one builder per scene
 * name. Each builder makes the objects with Make, Label and AddSound and fills the fields an
 * inspector would, so the scripts find their references when Awake and Start run. Templates and
 * things shown later are made inactive. The scenes share state through statics: Menu takes
 * updateUrl from Program.Start, and Level1 reads items from GameStateManager and uses index "4",
 * which is SecondChance's index in the menu's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes "Menu" and "Level1": the objects and inspector values they hold. Art is left blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Read when Menu runs, so it must be set before the menu scene is built.
    /// </summary>
    public static string updateUrl;

    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level1", Level1);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        // Set after parenting, so an object made inactive is already inactive before any component
        // is added, and Unity holds back the Awake of those components until the object is
        // activated.
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, GameObject parent = null, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static Sound AddSound(GameObject go, Sound.ProcessType process = Sound.ProcessType.Normal)
    {
        // The AudioSource goes first because Sound.Awake looks it up, and on an active object
        // Unity runs Awake inside AddComponent.
        go.AddComponent<AudioSource>().clip = new AudioClip();
        Sound sound = go.AddComponent<Sound>();
        sound.process = process;
        return sound;
    }

    static void Menu()
    {
        ItemList list = new ItemList();
        // The index strings are the keys by which scripts refer to items, such as ownedItems and
        // UseItem.index.
        list.Items.Add(new Item { index = "0", type = ItemType.Magnet, price = 500, survivalLimit = 0f, time = 10f });
        list.Items.Add(new Item { index = "1", type = ItemType.Shield, price = 800, survivalLimit = 60f, time = 6f });
        list.Items.Add(new Item { index = "2", type = ItemType.TimeTweak, price = 1000, survivalLimit = 120f, time = 5f });
        list.Items.Add(new Item { index = "3", type = ItemType.IceWall, price = 600, survivalLimit = 0f, time = 10f });
        list.Items.Add(new Item { index = "4", type = ItemType.SecondChance, price = 1500, survivalLimit = 240f, time = 0f });
        GameStateManager state = Make("GameState").AddComponent<GameStateManager>();
        state.itemAsset = list;
        state.updateUrl = updateUrl;
        state.levelLimits = new List<GameStateManager.Chapter>
        {
            new GameStateManager.Chapter { level = "Level1", opened = true },
            new GameStateManager.Chapter { level = "Level2", timeLimit = 4f, defeatLimit = 20 },
            new GameStateManager.Chapter { level = "Level3", timeLimit = 10f, defeatLimit = 50 },
            new GameStateManager.Chapter { level = "Level4", timeLimit = 20f, defeatLimit = 100 }
        };

        // The services are made only while FollowUser.Instance is null, so a menu built again
        // while it is still set gets no second set.
        if (FollowUser.Instance == null)
        {
            GameObject services = Make("Services");
            services.AddComponent<FollowUser>();
            services.AddComponent<FBConnect>();
            services.AddComponent<FriendScore>();
            services.AddComponent<Admob>();
            services.AddComponent<ChartboostAd>();
        }

        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.menuPanel = Make("MenuPanel");
        menu.selectedItem = "0";
        AddSound(Make("MenuMusic", menu.menuPanel));
        Make("Background", menu.menuPanel).AddComponent<UISprite>().gameObject.AddComponent<BgDepth>();

        ShowNotification notification = Make("Notifications", menu.menuPanel).AddComponent<ShowNotification>();
        // Starts hidden; ShowNotification activates it once a notification is queued.
        notification.window = Make("NotificationWindow", menu.menuPanel, false);
        notification.message = Label("NotificationMessage", notification.window);
        GameObject accept = Make("Accept", notification.window);
        accept.AddComponent<UISprite>();
        accept.AddComponent<ButtonPress>();
        accept.AddComponent<AcceptNotification>().appUrl = "market://details?id=com.example.game";

        FishCount fishCount = Label("FishCount", menu.menuPanel).gameObject.AddComponent<FishCount>();
        // FishCount reads and writes this label's text when it counts.
        fishCount.label = fishCount.GetComponent<UILabel>();

        GameObject buy = Make("Buy", menu.menuPanel);
        buy.AddComponent<UISprite>();
        Label("BuyText", buy, "BUY");
        buy.AddComponent<UIImageButton>();
        buy.AddComponent<ButtonPress>();
        buy.AddComponent<Buy>().errorMsg = Label("BuyError", menu.menuPanel, "Not enough fish or best time").gameObject;

        GameObject userItems = Make("UserItems", menu.menuPanel);
        userItems.AddComponent<UIGrid>();
        foreach (Item i in list.Items)
            Label(i.type.ToString(), userItems);
        userItems.AddComponent<UserItems>();

        Make("UserPicture", menu.menuPanel).AddComponent<UITexture>().gameObject.AddComponent<UserPicture>();
        // The slider starts at 1, so a slide command to 1 reports no change.
        Make("Volume", menu.menuPanel).AddComponent<UISlider>().gameObject.AddComponent<Volume>();

        Story story = Make("Story", menu.menuPanel).AddComponent<Story>();
        story.gameObject.AddComponent<StorySlide>();
        story.count = Label("StoryCount", story.gameObject, "1/3");
        story.stories = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            story.stories[i] = Make("Page" + (i + 1), story.gameObject);
            // Page 1 sits at x = 0 and the other pages at 2500, off to the side.
            story.stories[i].transform.localPosition = new Vector3(i == 0 ? 0f : 2500f, 0f);
        }
    }

    static GameObject Player(bool prefab)
    {
        // A prefab is built inactive with PlayerControl disabled, so its Awake does not run and
        // PlayerControl.Instance is set only by the live player.
        GameObject player = Make("Player", null, !prefab);
        player.tag = "Player";
        player.AddComponent<PlayerControl>().enabled = !prefab;
        // Named Magnet and Shield because PlayerControl finds these children by name; both start
        // hidden.
        GameObject magnet = Make("Magnet", player, false);
        magnet.layer = 8;
        magnet.AddComponent<IgonreMagnet>();
        magnet.AddComponent<Magnet>();
        AddSound(magnet);
        Make("Shield", player, false);
        return player;
    }

    static void Level1()
    {
        GameObject manager = Make("GameManager");
        GameManager game = manager.AddComponent<GameManager>();
        game.levelName = "Level1";
        // Matches SecondChance's index in the menu's item list.
        game.secondChanceInd = "4";
        game.playerPrefab = Player(true);
        game.hitParticle = Make("Crush", null, false);

        GameObject camera = Make("MainCamera");
        camera.tag = "MainCamera";
        // With the player at the origin, CameraMovement keeps this offset of (0, 5, -10).
        // CameraMovement reads PlayerControl.Instance in Start, which runs after the live player
        // built below has had its Awake.
        camera.transform.position = new Vector3(0f, 5f, -10f);
        camera.AddComponent<CameraMovement>();
        game.mainCamera = camera.transform;
        game.sounds = Make("Sounds", camera);
        game.soundtrack = AddSound(Make("Soundtrack", game.sounds), Sound.ProcessType.ChangeVolumeOnPlayerDied);

        Player(false);
        Make("Floor");
        Make("FallZone").AddComponent<FallZone>();
        for (int i = 1; i <= 3; i++)
            Make("Fish" + i).tag = "Fish";

        GameObject enemyPrefab = Make("Enemy", null, false);
        enemyPrefab.layer = Layers.enemy;
        enemyPrefab.AddComponent<EnemyAI>();
        foreach (float x in new[] { 1.5f, 6f })
            Object.Instantiate(enemyPrefab, new Vector3(x, 0f), Quaternion.identity);
        SpawnControl spawner = Make("Spawner").AddComponent<SpawnControl>();
        spawner.transform.position = new Vector3(10f, 0f);
        spawner.enemyPrefab = enemyPrefab;

        for (int i = 1; i <= 3; i++)
        {
            GameObject wall = Make("IceWall" + i, null, false);
            Make("Ice", wall);
            IceCrush crush = wall.AddComponent<IceCrush>();
            crush.crushParticle = game.hitParticle;
            crush.crushClip = new[] { new AudioClip() };
            game.iceWalls.Add(wall);
        }

        GameObject clock = Make("Timer");
        clock.transform.localScale = new Vector3(70f, 70f, 1f);
        clock.AddComponent<UILabel>();
        // Added disabled so they do not run; Begin reuses a tween already on the object and
        // enables it.
        clock.AddComponent<TweenColor>().enabled = false;
        clock.AddComponent<TweenScale>().enabled = false;
        AddSound(clock);
        Timer timer = clock.AddComponent<Timer>();
        timer.hiScoreClip = new AudioClip();
        timer.unlockedLevel = Make("Unlocked");
        // Starts fully transparent. Setting .a here works because UIWidget.color is a field; were
        // it a property, C# would not allow it.
        timer.unlockedLevel.AddComponent<UISprite>().color.a = 0f;
        timer.unlockedLevelName = Label("UnlockedName", timer.unlockedLevel);

        Label("Fishes", null, "0").gameObject.AddComponent<Fishes>();
        GameObject items = Make("Items");
        foreach (Item i in GameStateManager.allItems)
        {
            GameObject button = Make("Use" + i.type, items);
            button.AddComponent<UIImageButton>();
            AddSound(button);
            // E.g. an owned count of 2 for Shield gives UseShieldCount the text X2.
            Label("Use" + i.type + "Count", button, "X" + GameStateManager.ownedItems[i.index]);
            UseItem use = button.AddComponent<UseItem>();
            use.index = i.index;
            use.type = i.type;
        }
        // Added after the buttons, since Items.Awake collects the UseItem scripts under it at
        // once.
        items.AddComponent<Items>();

        game.useItemPanel = Make("UseItemPanel");
        game.counter = Make("Counter", game.useItemPanel);
        game.gameOverPanel = Make("GameOverPanel");
        GameObject tryAgain = Make("TryAgain", game.gameOverPanel);
        tryAgain.AddComponent<UISprite>();
        tryAgain.AddComponent<ButtonPress>();
        tryAgain.AddComponent<TryAgain>().loadingWindow = Make("Loading", game.gameOverPanel, false);
        game.blackOverlay = Make("BlackOverlay", null, false);
    }
}
