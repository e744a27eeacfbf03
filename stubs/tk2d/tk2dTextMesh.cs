// Stand-in for 2D Toolkit's text and mask components (tk2dTextMesh, tk2dUIMask): plain holders of the values the game sets; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);

	// rebuilds the mask mesh from size; there is no mesh here
	public void Build() { }
}
