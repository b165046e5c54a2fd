/// <summary>
/// The object layers the cameras see: the game camera's and the GUI camera's.
/// </summary>
public enum eLayer
{
	Game = 0,
	GUI = 8
}
