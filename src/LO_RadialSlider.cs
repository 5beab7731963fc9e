/*
 * Each frame copies the slider's value into the image's fillAmount, which Unity clamps to 0–1, so
 * the fill tracks the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class LO_RadialSlider : MonoBehaviour
{
    [Header("OBJECTS")]
    public Image sliderImage;
    public Slider baseSlider;

    private float currentValue;


    // Update is called once per frame
    void Update()
    {
        currentValue = baseSlider.value / 1;
        sliderImage.fillAmount = currentValue;
    }
}
