using System.Collections;
using UnityEngine;

public class FishCount : MonoBehaviour
{
    public static FishCount Instance;
    public UILabel label;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Counts the label to the saved fishes over about a second.
    /// </summary>
    public IEnumerator CountTo()
    {
        int from;
        int.TryParse(label.text, out from);
        int to = int.Parse(GameStateManager.userinfo["fishes"]);
        for (float t = 0f; t < 1f; t += Time.deltaTime)
        {
            label.text = ((int)(from + (to - from) * t)).ToString();
            yield return null;
        }
        label.text = to.ToString();
    }
}
