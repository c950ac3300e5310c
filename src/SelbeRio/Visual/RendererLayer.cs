/*
 * Every frame, including in the editor, sets the object's renderer sorting layer to sortingLayer
 * when they differ and the name isn't empty.
 */
using UnityEngine;

namespace SelbeRio.Visual
{
/// <summary>
/// Used for GameObject front/back on scene
/// </summary>
[ExecuteInEditMode]
public class RendererLayer : MonoBehaviour {

	public string sortingLayer;
	private Renderer getMeshRenderer(){
		return gameObject.GetComponent<Renderer>();
	}
	void Update() {

		if (getMeshRenderer ().sortingLayerName != sortingLayer) {
			if (sortingLayer != string.Empty) {
				getMeshRenderer ().sortingLayerName = sortingLayer;
			}
		}
	}
}
}
