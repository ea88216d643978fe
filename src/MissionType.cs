/// <summary>
/// The kinds of race a game scene sets on its GameController; Constant mirrors these codes.
/// </summary>
public enum MissionType
{
	SPEED_MISSION = 1,
	RANK_MISSION = 2,
	PVP_MISSION = 3,
	NO_LIMIT_MISSION = 4
}
