// Stand-in for the Google Play Games services that the Android native plug-in wraps (sign-in, saved games,
// achievements, leaderboards), for the project's GooglePlayAgent to call. One local player signs in; the
// snapshots, achievement steps and best scores live in memory, a snapshot's cover picture in a file. Every
// call answers at once: its callback runs before the call returns. Each call prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GooglePlayStandIn
{
	class SavedGame
	{
		public GP_Snapshot stored;
		public GP_Snapshot conflicting;
	}

	static bool _is_signed_in = false;
	static readonly Dictionary<string, SavedGame> _saved_games = new Dictionary<string, SavedGame>();
	static readonly Dictionary<string, GPAchievement> _achievements = new Dictionary<string, GPAchievement>();
	static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

	#region sign-in

	public static bool IsSignedIn
	{
		get { return _is_signed_in; }
	}

	public static string PlayerId
	{
		get { return _is_signed_in ? "local_player" : null; }
	}

	public static void SignIn(Action<bool> on_done)
	{
		_is_signed_in = true;
		Console.WriteLine("[GooglePlay] signed in as Local Player");
		if (on_done != null)
			on_done(true);
	}

	#endregion

	#region saved games

	public static void SaveSnapshot(string name, string data, string description, Texture2D cover, long played_time_ms, Action<bool, GP_Snapshot> on_done)
	{
		if (!_is_signed_in)
		{
			Console.WriteLine("[GooglePlay] save of {0} failed: not signed in", name);
			on_done(false, null);
			return;
		}

		SavedGame saved;
		if (!_saved_games.TryGetValue(name, out saved))
		{
			saved = new SavedGame();
			_saved_games[name] = saved;
		}
		saved.stored = MakeSnapshot(data, played_time_ms);
		saved.stored.meta.CoverImageUrl = KeepCover(name, cover);
		Console.WriteLine("[GooglePlay] saved {0} ({1} chars, played {2} ms, cover {3})", name, data.Length, played_time_ms, saved.stored.meta.CoverImageUrl);
		on_done(true, saved.stored);
	}

	public static void LoadSnapshot(string name, Action<bool, GP_Snapshot> on_done, Action<GP_Snapshot, GP_Snapshot, Action<GP_Snapshot>> on_conflict)
	{
		SavedGame saved;
		if (!_is_signed_in || !_saved_games.TryGetValue(name, out saved))
		{
			Console.WriteLine("[GooglePlay] load of {0} failed: {1}", name, _is_signed_in ? "no such snapshot" : "not signed in");
			on_done(false, null);
			return;
		}

		if (saved.conflicting != null)
		{
			Console.WriteLine("[GooglePlay] load of {0}: conflict between two versions", name);
			on_conflict(saved.stored, saved.conflicting, delegate(GP_Snapshot chosen)
			{
				saved.stored = chosen;
				saved.conflicting = null;
				Console.WriteLine("[GooglePlay] conflict of {0} resolved", name);
				on_done(true, chosen);
			});
			return;
		}

		Console.WriteLine("[GooglePlay] loaded {0}", name);
		on_done(true, saved.stored);
	}

	// For tests and the host: a save of the same name made on another device, so the next LoadSnapshot of
	// that name reports a conflict between the stored snapshot and this one.
	public static void PutConflictingSnapshotForTest(string name, string data, long played_time_ms)
	{
		SavedGame saved;
		if (!_saved_games.TryGetValue(name, out saved))
		{
			saved = new SavedGame();
			_saved_games[name] = saved;
		}
		GP_Snapshot other = MakeSnapshot(data, played_time_ms);
		if (saved.stored == null)
			saved.stored = other;
		else
			saved.conflicting = other;
	}

	// The cover picture goes to an image file that the snapshot's CoverImageUrl points at, as Google Play hosts
	// it. The engine stand-in's textures hold no pixels, so the file is a blank placeholder; no cover, no address.
	static string KeepCover(string name, Texture2D cover)
	{
		if (cover == null)
			return string.Empty;
		string folder = Path.Combine(Path.GetTempPath(), "google_play_stand_in");
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, name + "_cover.png");
		File.WriteAllBytes(path, new byte[0]);
		return new Uri(path).AbsoluteUri;
	}

	static GP_Snapshot MakeSnapshot(string data, long played_time_ms)
	{
		GP_Snapshot snapshot = new GP_Snapshot();
		snapshot.stringData = data;
		snapshot.meta = new GP_SnapshotMeta();
		snapshot.meta.CoverImageUrl = string.Empty;
		snapshot.meta.LastModifiedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		snapshot.meta.TotalPlayedTime = played_time_ms;
		return snapshot;
	}

	#endregion

	#region achievements

	public static Dictionary<string, GPAchievement> GetAchievements()
	{
		if (!_is_signed_in)
			return new Dictionary<string, GPAchievement>();
		return new Dictionary<string, GPAchievement>(_achievements);
	}

	public static void UnlockAchievement(string id, Action<GP_GamesResult> on_done)
	{
		if (!_is_signed_in)
		{
			Console.WriteLine("[GooglePlay] unlock of {0} failed: not signed in", id);
			on_done(new GP_GamesResult(false, id));
			return;
		}

		GPAchievement achievement = FindOrAddAchievement(id);
		achievement.unlocked = true;
		Console.WriteLine("[GooglePlay] achievement {0} unlocked", id);
		on_done(new GP_GamesResult(true, id));
	}

	public static void IncrementAchievement(string id, int steps, Action<GP_GamesResult> on_done)
	{
		if (!_is_signed_in)
		{
			Console.WriteLine("[GooglePlay] increment of {0} failed: not signed in", id);
			on_done(new GP_GamesResult(false, id));
			return;
		}

		GPAchievement achievement = FindOrAddAchievement(id);
		achievement.currentSteps += steps;
		Console.WriteLine("[GooglePlay] achievement {0} at {1} steps", id, achievement.currentSteps);
		on_done(new GP_GamesResult(true, id));
	}

	public static void ShowAchievementsUI()
	{
		Console.WriteLine("[GooglePlay] achievements:");
		foreach (GPAchievement achievement in _achievements.Values)
			Console.WriteLine("[GooglePlay]   {0} steps {1}{2}", achievement.id, achievement.currentSteps, achievement.unlocked ? " unlocked" : "");
	}

	static GPAchievement FindOrAddAchievement(string id)
	{
		GPAchievement achievement;
		if (!_achievements.TryGetValue(id, out achievement))
		{
			achievement = new GPAchievement();
			achievement.id = id;
			_achievements[id] = achievement;
		}
		return achievement;
	}

	#endregion

	#region leaderboards

	public static void SubmitScore(string leaderboard_id, long score, Action<GP_GamesResult> on_done)
	{
		if (!_is_signed_in)
		{
			Console.WriteLine("[GooglePlay] score for {0} failed: not signed in", leaderboard_id);
			on_done(new GP_GamesResult(false, leaderboard_id));
			return;
		}

		_scores[leaderboard_id] = Math.Max(GetPlayerScore(leaderboard_id), score);
		Console.WriteLine("[GooglePlay] score {0} sent to {1} (best {2})", score, leaderboard_id, _scores[leaderboard_id]);
		on_done(new GP_GamesResult(true, leaderboard_id));
	}

	public static long GetPlayerScore(string leaderboard_id)
	{
		long score;
		_scores.TryGetValue(leaderboard_id, out score);
		return score;
	}

	public static void ShowLeaderboardsUI()
	{
		Console.WriteLine("[GooglePlay] leaderboards:");
		foreach (KeyValuePair<string, long> score in _scores)
			Console.WriteLine("[GooglePlay]   {0}: {1}", score.Key, score.Value);
	}

	#endregion

	// For tests: signed out, no snapshots, achievements or scores.
	public static void Reset()
	{
		_is_signed_in = false;
		_saved_games.Clear();
		_achievements.Clear();
		_scores.Clear();
	}
}
