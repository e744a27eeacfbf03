/// <summary>
/// Index into OnlineResultManager.resultMark: the player's and the rival's result mark.
/// </summary>
public enum OnlineResultMarkType
{
	MY_MARK,
	RIVAL_MARK,
}
