using UnityEngine;

/// <summary>
/// 軌道オブジェクト
/// </summary>
public class TrajectoryObj : MonoBehaviour 
{

	new Renderer		renderer;		//!< レンダー
	Color				colorTemp;		//!< 色
	
	void Awake()
	{
		renderer = GetComponent<Renderer>();
	}
	
	/// <summary>
	/// 透明度を変更する
	/// </summary>
	/// <param name="_alpha">透明度</param>
	public void SetAlpha(float _alpha ) 
	{
		// The current tint is read first so only alpha changes; accessing renderer.material gives
		// this renderer its own material instance.
		colorTemp = renderer.material.GetColor("_TintColor");
		colorTemp.a = _alpha;
		renderer.material.SetColor("_TintColor", colorTemp);		
	}
	
	/// <summary>
	/// 色を変更する
	/// </summary>
	/// <param name="_r">Red</param>
	/// <param name="_g">Green</param>
	/// <param name="_b">blue</param>
	public void SetColor(float _r, float _g, float _b, float _a = 1.0f) 
	{
		// All four channels are overwritten, and alpha defaults to 1.
		colorTemp = renderer.material.GetColor("_TintColor");
		colorTemp.r = _r;
		colorTemp.g = _g;
		colorTemp.b = _b;
		colorTemp.a = _a;
		renderer.material.SetColor("_TintColor", colorTemp);		
	}
}
