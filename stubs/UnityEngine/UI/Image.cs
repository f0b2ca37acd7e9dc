// Stand-in for UnityEngine (not the real engine): the uGUI Image component, holding its sprite.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
