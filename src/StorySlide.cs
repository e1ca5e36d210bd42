/*
 * Swipes between three story slides. OnDrag remembers the latest horizontal drag delta. On
 * release, OnPress tweens the current slide off one side and slides its neighbour in from the
 * other. It then writes the new index and counter back to the shared Story instance.
 */
using UnityEngine;

public class StorySlide : MonoBehaviour
{
    bool wasDragging;
    float x;
    int ind;
    GameObject[] stories;
    void OnPress(bool pressed)
    {
        if (!pressed && this.wasDragging)
        {
            ind = Story.Instance.ind;
            stories = Story.Instance.stories;
            this.wasDragging = false;
            // Only the sign of the final drag delta is used, and zero counts as a rightward swipe.
            if (x<0f)
            {
                TweenPosition.Begin(stories[ind], 0.5f, new Vector3(-2500f, 0f));
                // Wraps forward: index 2 becomes -1 here, then 0 after the increment.
                if (ind >= 2)
                {
                    ind = -1;
                }
                ind++;
                stories[ind].transform.localPosition = new Vector3(2500f, 0f);
                TweenPosition.Begin(stories[ind], 0.5f, new Vector3(0f, 0f));
            }
            else
            {
                TweenPosition.Begin(stories[ind], 0.5f, new Vector3(2500f, 0f));
                if (ind <= 0)
                {
                    ind = 3;
                }
                ind--;
                stories[ind].transform.localPosition = new Vector3(-2500f, 0f);
                TweenPosition.Begin(stories[ind], 0.5f, new Vector3(0f, 0f));
            }
            Story.Instance.count.text = ind + 1 + "/3";
            Story.Instance.ind = ind;
        }
    }
    void OnDrag(Vector2 delta)
    {
        this.wasDragging = true;
        x = delta.x;
    }
}
