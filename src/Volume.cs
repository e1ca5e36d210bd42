/*
 * Binds a slider to the saved volume, which defaults to 0.8. Each change is saved and applied to
 * NGUI, GameStateManager.volume and every Sound object.
 */
using UnityEngine;

public class Volume : MonoBehaviour
{
    public bool inGame;
    public UISlider mSlider;

    void Awake()
    {
        if (mSlider == null)
            mSlider = GetComponent<UISlider>();

        if(!ES2.Exists("volume"))
            ES2.Save(0.8f, "volume");
        mSlider.sliderValue = ES2.Load<float>("volume");
    }

    void Start()
    {
        // Subscribing after Awake means setting the slider to its saved value does not run the
        // handler.
        mSlider.onValueChange += OnValueChange;
    }

    void OnValueChange(float val)
    {
        ES2.Save(val, "volume");
        NGUITools.soundVolume = val;
        GameStateManager.volume = val;

        foreach (Sound s in FindObjectsOfType(typeof(Sound)) as Sound[])
        {
            s.SetVolume(val);
        }
    }
}
