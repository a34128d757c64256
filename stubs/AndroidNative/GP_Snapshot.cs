// Stand-in for the Android native plug-in's Google Play saved-game record (GP_Snapshot): the saved text and
// its description (meta).
public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public string stringData;
}
