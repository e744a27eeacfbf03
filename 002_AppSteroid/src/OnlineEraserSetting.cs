using System.Linq;

/// <summary>
/// Erasers (pens) that can be chosen for online battles, in the order OnlineSelect pages them:
/// every club pen of the game.
/// </summary>
public static class OnlineEraserSetting
{
	public static readonly int[] EraserTable = Enumerable.Range(0, GameDataParams.CLUB_PEN_NUM).ToArray();
}
