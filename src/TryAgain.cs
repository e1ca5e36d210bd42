/*
 * On click, loads the current level asynchronously after showing a loading window, then either
 * hides the menu panel or shows the game's black overlay.
 */
using UnityEngine;
using System.Collections;

public class TryAgain : MonoBehaviour
{
    public GameObject loadingWindow;
    AsyncOperation async;
    string level;

    void OnClick()
    {
        level = GameManager.Instance.levelName;
        // A disabled component ignores the click.
        if (enabled)
        {
            // The level name is recorded in GameStateManager before loading starts.
            GameStateManager.levelLoaded = level;
            loadingWindow.SetActive(true);
            StartCoroutine("LoadLevel");
        }
    }

    IEnumerator LoadLevel()
    {
        // The menu panel is hidden only when a menu exists and the target is not "Menu"; otherwise
        // the overlay is used.
        if (level != "Menu" && MenuManager.Instance != null)
            MenuManager.Instance.menuPanel.SetActive(false);
        else
            GameManager.Instance.blackOverlay.SetActive(true);
        async = Application.LoadLevelAsync(level);
        yield return async;
    }
}
