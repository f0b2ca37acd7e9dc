/*
 * Holds a reference to a BoxCollider, set from the editor through EditorSetBoxCollieder and read
 * via CurBoxCollider.
 */
using UnityEngine;

namespace Wizard
{
    [RequireComponent(typeof(BoxCollider))]
    public class WebViewScreen : MonoBehaviour
    {
        [SerializeField]
        private BoxCollider curBoxCollider;

        public BoxCollider CurBoxCollider { get	{ return curBoxCollider; } }

        public void EditorSetBoxCollieder(BoxCollider setBoxCollider)
        {
            curBoxCollider = setBoxCollider;
        }
    }
}
