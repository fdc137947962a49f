// Stand-in for UIEffect's UnmaskRaycastFilter (Coffee.UIExtensions): a plain component, only held by the game.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UnmaskRaycastFilter : MonoBehaviour
    {
    }
}
