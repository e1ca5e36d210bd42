/*
 * Collects objects tagged "Fish" on trigger contact by playing an optional sound, destroying the
 * fish and adding ten fish through GameManager.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    Sound sound;

    void Awake()
    {
        sound = GetComponent<Sound>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Fish")
        {
            if (sound != null)
                sound.PlaySound(null);

            // DestroyImmediate is used outside play mode, where Destroy cannot run.
            if (Application.isPlaying)
                Destroy(col.gameObject);
            else
                DestroyImmediate(col.gameObject);

            GameManager.Instance.UpdateFishes();
        }
    }
}
