// Stand-in for UnityEngine.UI.Extensions' UILineConnector: holds the transforms a UI line is drawn between (nothing is drawn).
namespace UnityEngine.UI.Extensions
{
    public class UILineConnector : MonoBehaviour
    {
        public RectTransform[] transforms;
    }
}
