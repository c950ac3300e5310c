// Stand-in for the 2DxFX shader-effect components: shader rendering is not rebuilt, so each
// component only holds the values the scripts set and read.
using UnityEngine;

public class _2dxFX_ColorRGB : MonoBehaviour
{
	public float _ColorR = 1f;
	public float _ColorG = 1f;
	public float _ColorB = 1f;
}

public class _2dxFX_Color : MonoBehaviour
{
	public Color _Color = Color.white;
}

public class _2dxFX_GrayScale : MonoBehaviour
{
}
