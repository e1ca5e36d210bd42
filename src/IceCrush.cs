/*
 * Makes an ice wall piece shatter when something other than "Floor" hits it faster than force. On
 * a hit it spawns a particle, deactivates itself and re-enables the ice wall button.
 */
using UnityEngine;

public class IceCrush : MonoBehaviour
{
    public AudioClip[] crushClip;
    public GameObject crushParticle;
    public float force = 3.0f;

    void OnEnable()
    {
        // The first child is turned back on at every enable, so a reused wall starts out whole.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name != "Floor")
        {
            // Uses the relative speed of the two bodies; with the default force of 3.0, slower
            // contacts leave the wall standing.
            if (collision.relativeVelocity.magnitude > force)
            {
                Instantiate(crushParticle, transform.position, crushParticle.transform.rotation);
                gameObject.SetActive(false);

                if (GameManager.Instance != null)
                {
                    GameManager.Instance.iceWallButton.isEnabled = true;
                }
            }
        }
    }
}
