/// <summary>
/// デバッグ設定
/// </summary>
public static class DebugManager
{
	// デバッグ表示を出すか(リリースはfalse)
	public const bool IS_DEBUG = false;
}
