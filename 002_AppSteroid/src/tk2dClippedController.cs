using UnityEngine;

/// <summary>
/// 一部を切り抜いて表示するスプライトの制御 (TextureName / Color は tk2dSpriteController と同じ)
/// The clip region is part of the sprite's own setup; the controller only swaps the sprite and
/// its colour.
/// </summary>
public class tk2dClippedController : tk2dSpriteController
{
}
