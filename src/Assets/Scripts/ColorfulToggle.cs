/*
 * Finds color-effect components on this same GameObject in Awake and switches four of them on in
 * Start, so those effects are active once the scene begins.
 */
using UnityEngine;

public class ColorfulToggle : MonoBehaviour {

    [HideInInspector]
    public CC_AnalogTV colorful_analogTV;
    [HideInInspector]
    public CC_BrightnessContrastGamma colorful_brightness;
    [HideInInspector]
    public CC_Blend colorful_blend;
    [HideInInspector]
    public CC_PhotoFilter colorful_photofilter;
    [HideInInspector]
    public CC_FastVignette colorful_vignette;

    // Use this for initialization
    void Awake()
    {
        colorful_analogTV = GetComponent<CC_AnalogTV>();
        colorful_brightness = GetComponent<CC_BrightnessContrastGamma>();
        colorful_photofilter = GetComponent<CC_PhotoFilter>();
        colorful_vignette = GetComponent<CC_FastVignette>();
    }

    /// <summary>
    /// A field left null by Awake makes its line here throw.
    /// </summary>
    void Start () {
        colorful_analogTV.enabled = true;
        colorful_brightness.enabled = true;
        colorful_photofilter.enabled = true;
        colorful_vignette.enabled = true;
    }

}
