// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite): plain holders of the sprite, colour and scale the game sets; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	tk2dSpriteCollectionData mCollection;
	int mSpriteId;
	Color mColor = Color.white;
	Vector3 mScale = Vector3.one;

	public Color color { get { return mColor; } set { mColor = value; } }

	public Vector3 scale { get { return mScale; } set { mScale = value; } }

	public tk2dSpriteCollectionData Collection { get { return mCollection ?? tk2dSpriteCollectionData.sDefault; } }

	public int spriteId { get { return mSpriteId; } set { mSpriteId = value; } }

	public int GetSpriteIdByName(string _name) { return Collection.GetSpriteIdByName(_name); }

	public void SetSprite(int _spriteId) { mSpriteId = _spriteId; }

	public void SetSprite(string _name) { mSpriteId = GetSpriteIdByName(_name); }

	public void SetSprite(tk2dSpriteCollectionData _collection, int _spriteId)
	{
		mCollection = _collection;
		mSpriteId = _spriteId;
	}

	// a unit-sized sprite scaled by scale, centred on the object
	public Bounds GetBounds() { return new Bounds(Vector3.zero, mScale); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
	public float borderLeft, borderRight, borderTop, borderBottom;
}
