/*
 * Every frame, including in the editor, copies the sortingLayer name onto this object's renderer
 * whenever the two differ.
 */
using UnityEngine;

namespace SelbeRio.Visual
{
/// <summary>
/// Used for GameObject front/back on scene
/// </summary>
[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class LineRendererLayer : MonoBehaviour {
	public string sortingLayer;
	private Renderer getMeshRenderer(){
		return gameObject.GetComponent<Renderer>();
	}
    void Update() {

		if (getMeshRenderer ().sortingLayerName != sortingLayer) {
			// An empty name leaves the renderer's current sorting layer as it is.
			if (sortingLayer != string.Empty) {
				getMeshRenderer ().sortingLayerName = sortingLayer;
			}
		}
    }
}
}
