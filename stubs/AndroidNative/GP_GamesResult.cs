// Stand-in for the Android native plug-in's Google Play games result (GP_GamesResult): whether the call
// succeeded and the achievement it concerns; for a leaderboard score it carries the leaderboard id, the way
// UserDataManager.OnAndroidGooglePlayScoreSummit reads it.
public class GP_GamesResult
{
	public readonly bool isSuccess;
	public readonly string achievementId;

	public GP_GamesResult(bool is_success, string achievement_id)
	{
		isSuccess = is_success;
		achievementId = achievement_id;
	}
}
