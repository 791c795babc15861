/*
 * Holds the text label whose content and colour LoadingMediator sets.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace WelraVia.JB.Loading
{
    public class LoadingView : View
    {
        public Text LoadingText;
    }
}
