/*
 * Handles a click that accepts the first pending entry in MenuManager.notifications. It runs the
 * action for that entry's key, removes the entry, hides the parent panel and restarts notification
 * polling on ShowNotification. A "Rate" accept opens appUrl and, once per save, adds rateFish to
 * the stored fish count.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class AcceptNotification : MonoBehaviour
{
    public string appUrl;
    public int rateFish = 1000;
    static Dictionary<string, int> dn;

    void OnClick()
    {
        // First() throws when the dictionary is empty, so a notification must be pending before
        // this button is clicked.
        string key = MenuManager.notifications.Keys.First();
        switch (key)
        {
            case "Rate":
                // Stores a fixed timestamp string under "lastRate111" rather than the current
                // time.
                ES2.Save(new DateTime(2015, 12, 30, 8, 30, 52).ToString(), "lastRate111");
                Application.OpenURL(appUrl);

                // The reward is given only once, because saving the "rateFish" flag here makes the
                // check fail on every later accept. For example, with rateFish 1000 and fishes
                // "250", the stored value becomes "1250".
                if (!ES2.Exists("rateFish", Db.es2settings))
                {
                    ES2.Save(rateFish, "rateFish", Db.es2settings);
                    string fish = (rateFish + int.Parse(GameStateManager.userinfo["fishes"])).ToString();
                    GameStateManager.UpdateUserInfo("fishes", fish);
                   // A missing UI label or tracker here is swallowed, so the fish that were
                   // already saved stay saved and the steps after the switch still run.
                   try
                    {
                        FishCount.Instance.label.text = fish;
                        FollowUser.Instance.TrackScreen("Accept Rate Not. - Back Main Menu");  
                        FollowUser.Instance.TrackEvent("Accept Rate Not", "Accept Rate Not", "Accept Rate Not", 10);
                    }
                    catch{}
                }
                break;
            case "FBScore":
                ES2.Save(DateTime.Now.ToString(), "lastScore");
                FollowUser.Instance.TrackScreen("Accept FBScore Not. - Back Main Menu");
                FollowUser.Instance.TrackEvent("Accept FBScore Not", "Accept FBScore Not", "Accept FBScore Not", 10);
                break;
            case "FBInvite":
                FBConnect.Instance.Challange(true);
                ES2.Save(DateTime.Now.ToString(), "lastInvite11");
                FollowUser.Instance.TrackScreen("Accept FbInvite Not. - Back Main Menu");
                FollowUser.Instance.TrackEvent("Accept FbInvite Not", "Accept FbInvite Not", "Accept FbInvite Not", 10);
                break;
        }
        // Every key is removed, including keys that match no case, so an unknown notification
        // cannot block the queue.
        MenuManager.notifications.Remove(key);
        transform.parent.gameObject.SetActive(false);
        // Polling resumes after one second and then repeats every second, so the next queued
        // notification can appear.
        ShowNotification.Instance.InvokeRepeating("ChekcNotifications", 1f, 1f);
    }
}
