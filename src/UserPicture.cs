/*
 * Shows the player picture from GameStateManager, or polls for it every second after a half-second
 * delay until it is set.
 */
using Facebook;
using UnityEngine;

public class UserPicture : MonoBehaviour
{
    UITexture texture;
    void OnEnable()
    {
        texture = GetComponent<UITexture>();
        if (GameStateManager.picture != null)
        {
            texture.mainTexture = GameStateManager.picture;
        }
        else
        {
            InvokeRepeating("GetPic", 0.5f, 1f);
        }
    }
    private void GetPic()
    {
        if (GameStateManager.picture != null)
        {
            texture.mainTexture = GameStateManager.picture;
            CancelInvoke("GetPic");
        }
    }
}
