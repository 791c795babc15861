// Stand-in for TextMesh Pro's UI text component: TMP_Text and TextMeshProUGUI hold their text.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
