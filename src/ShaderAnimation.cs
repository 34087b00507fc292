using UnityEngine;

public class ShaderAnimation : MonoBehaviour
{
	public Renderer render = null;

	// Update is called once per frame
	void Update ()
	{
		// The texture scrolls 0.005 along x each frame, so speed follows frame rate. y is held at
		// 0.
		render.material.mainTextureOffset = new Vector2 (render.material.mainTextureOffset.x + 0.005f, 0);
	}
}
