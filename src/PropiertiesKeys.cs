/// <summary>
/// String constants shared as property keys; note that SceneNameKey's value is LevelName and
/// RoomRoundKey's value is GamePerRounds.
/// </summary>
public class PropiertiesKeys
{
    public const string TimeRoomKey = "TimeRoom";
    public const string GameModeKey = "GameMode";
    public const string SceneNameKey = "LevelName";
    public const string RoomRoundKey = "GamePerRounds";
    public const string TeamSelectionKey = "AutoTeam";
    public const string MaxPlayers = "MaxPlayers";
    public const string TeamKey = "Team";
    public const string Ready = "Ready";
	public const string RoomState = "RoomState";
}
