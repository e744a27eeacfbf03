// Stand-in for uGUI's controls (Button, Toggle, InputField, ScrollRect) and mesh effects (VertexHelper, BaseMeshEffect): plain holders; a button's onClick invokes its listeners.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public MovementType movementType { get; set; } = MovementType.Elastic;
		public float decelerationRate { get; set; } = 0.135f;

		public void StopMovement() { }
	}

	public class VertexHelper
	{
		readonly List<UIVertex> mVertices = new List<UIVertex>();

		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(mVertices); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { mVertices.AddRange(verts); }
		public void Clear() { mVertices.Clear(); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
