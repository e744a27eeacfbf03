// Stand-in for 2D Toolkit's sprite collection (tk2dSpriteCollectionData, tk2dSpriteDefinition): a name table that gives a sprite id to any name on its first lookup.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : Object
{
	// the collection that a sprite uses when none was given to it (a scene would set one)
	internal static readonly tk2dSpriteCollectionData sDefault = new tk2dSpriteCollectionData();

	readonly Dictionary<string, int> mIds = new Dictionary<string, int>();

	// id 0 is the blank sprite a new tk2dBaseSprite shows
	public tk2dSpriteDefinition[] spriteDefinitions = { new tk2dSpriteDefinition { name = string.Empty } };

	public tk2dSpriteCollectionData inst { get { return this; } }

	public int GetSpriteIdByName(string _name)
	{
		_name = _name ?? string.Empty;
		int id;
		if (_name.Length == 0)
			return 0;
		if (!mIds.TryGetValue(_name, out id))
		{
			id = spriteDefinitions.Length;
			mIds[_name] = id;
			System.Array.Resize(ref spriteDefinitions, id + 1);
			spriteDefinitions[id] = new tk2dSpriteDefinition { name = _name };
		}
		return id;
	}
}
