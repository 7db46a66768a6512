// Stand-in for the 2D toolkit's sprites and text mesh: the sprite name set last, the clip rect, the text.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string CurrentSpriteName { get; private set; }

	public bool SetSprite (string name)
	{
		CurrentSpriteName = name;
		return true;
	}
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect (0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}
