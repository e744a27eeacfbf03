/*
 * Colors every occurrence of linkedText in the sibling Text's mesh and lays a clickable button
 * over each one. ModifyMesh reads the triangle vertex stream. SetLinkButtons finds each match in
 * the string, and GetHitRects recolors those character quads and measures one rectangle per visual
 * line. Button creation is deferred: SetLinkButtons only stores hitRects and raises setButtons,
 * and the next Update swaps all old buttons for new ones. SetLink must run before the mesh is
 * rebuilt, because the search reads text.text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cyvanix.AppSteroid.GUIAPI;

namespace Cyvanix.AppSteroid.Util{
	[RequireComponent (typeof (UnityEngine.UI.Text))]
	public class HyperText : UnityEngine.UI.BaseMeshEffect
	{
		private UnityEngine.UI.Text text;
		public string linkedText;
		private Color linkTextColor;
		private Action<string> onClick;
		private Vector2 margin = new Vector2(10f,10f);
		private bool setButtons;
		private List<UnityEngine.UI.Button> buttons = new List<UnityEngine.UI.Button>();
		private List<Rect> hitRects;

		public void SetLink(UnityEngine.UI.Text text, string linkedText,Color linkTextColor, Action<string> onClick)
		{
			this.text = text;
			this.linkedText = linkedText;
			this.linkTextColor = linkTextColor;
			this.onClick = onClick;
		}

		public override void ModifyMesh(UnityEngine.UI.VertexHelper vh)
		{
			if(!this.IsActive())	return;
			var verts = new List<UIVertex>();
			vh.GetUIVertexStream (verts);
			SetLinkButtons(verts,linkedText);
			// GetHitRects recolors verts in place, so the mesh is replaced with that stream;
			// without this the link color would not show.
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}

		void Update(){
			if (setButtons) {
				if (buttons.Count > 0) {
					foreach (UnityEngine.UI.Button button in buttons) {
						Destroy (button.gameObject);
					}
					buttons.Clear ();
				}
				// Each rect becomes its own button, so a link wrapped over two lines gets two
				// buttons.
				foreach (Rect rect in hitRects) {
					UnityEngine.UI.Button button = Instantiate(Resources.Load("AUILinkButton") as GameObject).GetComponent<UnityEngine.UI.Button>(); //自動改行している部分+リンク部分のリンクだってわかりにくいので、空のボタンを作ってそっちをリンクに登録する
					button.transform.SetParent (this.transform, false);
					// rect.y is the top of the glyphs, and the margin grows the button by 10 units
					// on every side, so a 40x20 rect gives a 60x40 button.
					button.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (rect.x-margin.x, rect.y+margin.y);
					button.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (rect.width + 2 * margin.x, rect.height + 2 * margin.y);
					button.onClick.AddListener(()=>{onClick.Invoke(linkedText);});
					buttons.Add (button);
				}
				setButtons = false;
			}
		}

		private void SetLinkButtons(List<UIVertex> verts, string linkedText)
		{
			var startIndex = 0;
			hitRects = new List<Rect> ();
			while(true) {
				// Searches only after the previous match, so matches never overlap. For example,
				// "ab link cd" with "link" finds index 3 and endIndex 7, then finds nothing in "
				// cd".
				var index = text.text.Substring (startIndex).IndexOf (linkedText);
				if (index < 0) {
					break;
				}
				index += startIndex;
				var endIndex = index + linkedText.Length;
				startIndex = endIndex;
				var rects = this.GetHitRects (verts, index, endIndex); //文字列を囲む四角容量で当たり判定をとる
				foreach (Rect rect in rects) {
					hitRects.Add (rect);
				}
			}
			setButtons = true;
		}

		/// <summary>
		/// Walks the stream six vertices per character, so character n starts at vertex 6n; this
		/// relies on one quad per character of the string.
		/// </summary>
		private List<Rect> GetHitRects(List<UIVertex> uiVertices, int startIndex, int endIndex)
		{
			var index = 0;
			var rects = new List<Rect> ();
			Rect r = new Rect ();
			var setRect = false;
			var xMax = float.MinValue;
			var x = 0f;
			// Runs one step past the last quad so that a link ending at the final character still
			// gets its rect added.
			for (int i = 0; i <= uiVertices.Count; i += 6) {
				if (index == startIndex && i < uiVertices.Count) {
					var temp = uiVertices [i].position.x;
					r.x = temp;
					x = xMax = temp;
					r.y = uiVertices [i].position.y;
					setRect = true;
				}
				if (setRect) {
					if (endIndex == index || i >= uiVertices.Count) {
						rects.Add (r);
						break;
					}
					// A quad that starts left of the previous one means the text wrapped, so the
					// current rect is closed and a new line rect begins.
					if (uiVertices [i].position.x < xMax) {
						rects.Add (r);
						r = new Rect ();
						var temp = uiVertices [i].position.x;
						r.x = temp;
						x = temp;
						r.y = uiVertices [i].position.y;
					}
					// Width runs from the line's first left edge to this quad's right edge at
					// vertex i+1. Height runs from the highest top to the bottom at vertex i+2.
					r.width = uiVertices [i + 1].position.x - x;
					r.y = Mathf.Max (r.y, uiVertices [i].position.y);
					r.height = Mathf.Max (r.height, r.y - uiVertices [i + 2].position.y);
					xMax = uiVertices [i].position.x;
					var v1 = i;
					var v2 = i + 1;
					var v3 = i + 2;
					var v4 = i + 3;
					var v5 = i + 4;
					var v6 = i + 5;
					{
						var uivertex1 = uiVertices [v1];
						var uivertex2 = uiVertices [v2];
						var uivertex3 = uiVertices [v3];
						var uivertex4 = uiVertices [v4];
						var uivertex5 = uiVertices [v5];
						var uivertex6 = uiVertices [v6];
						// UIVertex is a struct, so each copy is recolored and then written back
						// into the list.
						uivertex1.color = uivertex2.color = uivertex3.color = uivertex4.color = uivertex5.color = uivertex6.color = linkTextColor;

						uiVertices [v1] = uivertex1;
						uiVertices [v2] = uivertex2;
						uiVertices [v3] = uivertex3;
						uiVertices [v4] = uivertex4;
						uiVertices [v5] = uivertex5;
						uiVertices [v6] = uivertex6;
					}
				}
				index++;
			}
			return rects;
		}
	}
}
