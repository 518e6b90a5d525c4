/// <summary>
/// Four game modes as a plain enum.
/// </summary>
public enum GameModeType
{
	AtvChallengeMode,
	AtvMode,
	Challenge,
	Point
}
