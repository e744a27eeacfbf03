/// <summary>
/// 左右
/// </summary>
public enum LEFT_RIGHT
{
	LEFT,
	RIGHT,
}
