/*
 * Gives press feedback by tinting every child sprite and label gray while pressed and white on
 * release.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{
    UISprite[] sprites;
    UILabel[] labels;

    /// <summary>
    /// The child lists are rebuilt on each enable, so children added afterwards are not tinted
    /// until the object is enabled again.
    /// </summary>
    void OnEnable()
    {
        sprites = GetComponentsInChildren<UISprite>();
        labels = GetComponentsInChildren<UILabel>();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            foreach (UISprite s in sprites)
            {
                s.color = Color.gray;
            }
            foreach (UILabel l in labels)
            {
                l.color = Color.gray;
            }
        }
        else
        {
            // On release every tint is set to pure white, whatever colors the widgets had before.
            foreach (UISprite s in sprites)
            {
                s.color = Color.white;
            }
            foreach (UILabel l in labels)
            {
                l.color = Color.white;
            }
        }
    }
}
