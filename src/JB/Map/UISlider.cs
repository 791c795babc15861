/*
 * Deactivates its own GameObject once the slider reaches its maximum value, checked every frame.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace WelraVia.JB.Map
{
    public class UISlider : View
    {
        public Slider Slider;

        public void Update()
        {
            if (Slider.value == Slider.maxValue)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
