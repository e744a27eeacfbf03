// Stand-in for iTweenPath (the game's customised copy): a named list of nodes kept relative to the path object's position; enabled paths can be found by name.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly List<iTweenPath> sPaths = new List<iTweenPath>();

	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		if (!sPaths.Contains(this))
			sPaths.Add(this);
	}

	void OnDisable() { sPaths.Remove(this); }

	// the nodes of the enabled path of that name (names match without regard to case) plus _offset, or null
	public static Vector3[] GetPath(string _name, Vector3 _offset)
	{
		foreach (iTweenPath path in sPaths)
		{
			if (path == null || !string.Equals(path.pathName, _name, StringComparison.OrdinalIgnoreCase))
				continue;
			Vector3[] result = new Vector3[path.nodes.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = path.nodes[i] + _offset;
			return result;
		}
		Debug.Log("No path with that name (" + _name + ") exists! Are you sure you wrote it correctly?");
		return null;
	}

	// a node in world space (offset by the path object's position), or as stored when _isWorld is false
	public Vector3 GetNode(int _index, bool _isWorld = true)
	{
		return _isWorld ? nodes[_index] + transform.position : nodes[_index];
	}

	public void SetNode(int _index, Vector3 _pos) { nodes[_index] = _pos; }

	public int GetNodeCount() { return nodes.Count; }

	// the sum of the lengths of the segments between the nodes
	public float PathFullLength()
	{
		float length = 0f;
		for (int i = 1; i < nodes.Count; i++)
			length += Vector3.Distance(nodes[i - 1], nodes[i]);
		return length;
	}
}
