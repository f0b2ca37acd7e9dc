// Stand-in for UnityEngine (not the real engine): the uGUI Text component, holding its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
