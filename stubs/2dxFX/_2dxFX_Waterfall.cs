// Stand-in for 2DxFX's Waterfall sprite effect: a plain component holding the alpha the game sets.
using UnityEngine;

public class _2dxFX_Waterfall : MonoBehaviour
{
    public float _Alpha = 1;
}
