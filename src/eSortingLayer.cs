/// <summary>
/// The sorting layer ids; each value is the id handed to renderer.sortingLayerID.
/// </summary>
public enum eSortingLayer
{
	Player = 2,
	Foreground = 3,
	UI = 4,
	Text = 5
}
