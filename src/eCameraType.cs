/// <summary>
/// Indexes OTCameras' cameras; qty sizes the table.
/// </summary>
public enum eCameraType
{
	gui,
	game,

	qty
}
