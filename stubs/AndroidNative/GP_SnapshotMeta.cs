// Stand-in for the Android native plug-in's Google Play saved-game description (GP_SnapshotMeta). Times are
// in milliseconds; LastModifiedTimestamp counts from 1970-01-01 UTC.
public class GP_SnapshotMeta
{
	public string CoverImageUrl;
	public long LastModifiedTimestamp;
	public long TotalPlayedTime;
}
