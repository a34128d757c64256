using System;
using System.Collections.Generic;

namespace ZaltaRix
{
	/// <summary>
	/// The game's access to Google Play games services: sign-in, the cloud save, achievements,
	/// leaderboards and mail, and in-app billing once signed in. Results reach the menus through
	/// Messenger events.
	/// </summary>
	public static class GooglePlayAgent
	{
		/// <summary>Values of the "android_google_play_connection_state_changed" event.</summary>
		private const int ConnectionStateDisconnected = 0;
		private const int ConnectionStateConnected = 1;

		private static GoogleplaySavedGame_Impl _saved_game_impl;
		private static InAppBilling _in_app_billing;

		private static bool _is_connected;
		private static bool _is_user_canceled;
		private static bool _is_internet_connected;
		private static bool _is_synched_with_saved_game;

		private static Dictionary<string, GPAchievement> _achievement_dic = new Dictionary<string, GPAchievement>();
		private static long _honor_point_leaderboard;
		private static long _league_total_score_leaderboard;

		//------------------------------------------------------------------ connection
		public static void Setup(GoogleplaySavedGame_Impl impl)
		{
			_saved_game_impl = impl;
		}

		public static void SignIn()
		{
			GooglePlayStandIn.SignIn(OnSignInFinished);
		}

		/// <summary>
		/// On success the billing set-up starts (once: the store connection and the server login),
		/// the achievements and scores are read, and the cloud save is checked: if it holds more
		/// play time than this device, the player is asked whether to load it.
		/// </summary>
		private static void OnSignInFinished(bool is_success)
		{
			if (is_success == false)
			{
				_is_connected = false;
				_is_user_canceled = true;

				Messenger.Broadcast("android_google_play_disconnected");
				Messenger<int>.Broadcast("android_google_play_connection_state_changed", ConnectionStateDisconnected);
				Messenger.Broadcast("android_google_play_sign_in_canceled");
				return;
			}

			_is_connected = true;
			_is_user_canceled = false;

			if (_in_app_billing == null)
			{
				_in_app_billing = new InAppBilling();
				_in_app_billing.Setup(GooglePlayStandIn.PlayerId);
			}

			LoadAchievements();
			LoadLeaderboard();

			Messenger.Broadcast("android_google_play_connected");
			Messenger<int>.Broadcast("android_google_play_connection_state_changed", ConnectionStateConnected);
			Messenger.Broadcast("android_google_play_sign_in_complete");

			if (_saved_game_impl != null)
			{
				_saved_game_impl.Load((bool is_loaded, GP_Snapshot snapshot) =>
				{
					if (is_loaded)
					{
						_is_synched_with_saved_game = true;
						UISupportAgent.CheckSaveDataTimeIntervalAndAskUpdateSaveData(snapshot.meta);
					}
				});
			}
		}

		public static bool IsConnectedToGooglePlay()
		{
			return _is_connected;
		}

		public static bool IsUserCanceled()
		{
			return _is_user_canceled;
		}

		public static bool IsInternetConnected()
		{
			return _is_internet_connected;
		}

		public static void SetInternetConnection(bool connected)
		{
			_is_internet_connected = connected;
		}

		//------------------------------------------------------------------ in-app billing
		/// <summary>
		/// True only after sign-in, once both the store set-up and the server access token have
		/// succeeded.
		/// </summary>
		public static bool IsEnableToUseInAppBilling()
		{
			return _in_app_billing != null && _in_app_billing.is_enable;
		}

		public static void BuyProduct(InAppProduct product)
		{
			if (IsEnableToUseInAppBilling() == false)
			{
				return;
			}

			_in_app_billing.BuyProduct(product);
		}

		//------------------------------------------------------------------ cloud save
		/// <summary>
		/// True once the cloud save is known to exist: found at sign-in, or saved or loaded since.
		/// </summary>
		public static bool IsSynchedWithGooglePlaySavedGame()
		{
			return _is_synched_with_saved_game;
		}

		/// <summary>
		/// Saves the current user data as the cloud save, with the play time recorded so far.
		/// </summary>
		public static void AutoSaveGame(Action<bool> on_done)
		{
			if (_is_connected == false || _saved_game_impl == null)
			{
				on_done(false);
				return;
			}

			UserDataManager.instance.GenerateSaveString((string save_string) =>
			{
				_saved_game_impl.Save(save_string, UserDataManager.instance.account_data.time_app_playing, (bool is_success, GP_Snapshot snapshot) =>
				{
					if (is_success)
					{
						_is_synched_with_saved_game = true;
					}

					on_done(is_success);
					Messenger<bool, GP_Snapshot>.Broadcast("android_google_play_saved_game_saved", is_success, snapshot);
				});
			});
		}

		/// <summary>
		/// Loads the cloud save. The loaded snapshot is applied by the game flow, which listens to
		/// "android_google_play_saved_game_loaded".
		/// </summary>
		public static void LoadAutoSaveGame(Action<bool> on_done)
		{
			if (_is_connected == false || _saved_game_impl == null)
			{
				on_done(false);
				return;
			}

			_saved_game_impl.Load((bool is_success, GP_Snapshot snapshot) =>
			{
				if (is_success)
				{
					_is_synched_with_saved_game = true;
				}

				on_done(is_success);
				Messenger<bool, GP_Snapshot>.Broadcast("android_google_play_saved_game_loaded", is_success, snapshot);
			});
		}

		//------------------------------------------------------------------ mail
		public static void GetAllMail(Action<bool, List<object>> on_done)
		{
			UnityEngine.GameObject go = new UnityEngine.GameObject("PacketMailGet");
			PacketMailGet packet = go.AddComponent<PacketMailGet>();
			packet.Send((bool is_success, List<object> mail_list) => on_done(is_success, mail_list));
		}

		//------------------------------------------------------------------ achievements
		public static void LoadAchievements()
		{
			_achievement_dic = GooglePlayStandIn.GetAchievements();
		}

		/// <summary>The achievements as last loaded, by Google Play id (empty before the first load).</summary>
		public static Dictionary<string, GPAchievement> GetAchievementDic()
		{
			return _achievement_dic;
		}

		/// <summary>
		/// "android_google_play_achievement_updated" is sent only when Google Play has accepted the
		/// change, because its listeners then stop resending it.
		/// </summary>
		public static void UnlockAchievement(string id)
		{
			GooglePlayStandIn.UnlockAchievement(id, OnAchievementUpdated);
		}

		public static void IncrementAchievement(string id, int count)
		{
			GooglePlayStandIn.IncrementAchievement(id, count, OnAchievementUpdated);
		}

		private static void OnAchievementUpdated(GP_GamesResult result)
		{
			if (result.isSuccess == false)
			{
				return;
			}

			LoadAchievements();
			Messenger<GP_GamesResult>.Broadcast("android_google_play_achievement_updated", result);
		}

		public static void ShowAchievementUI()
		{
			GooglePlayStandIn.ShowAchievementsUI();
		}

		//------------------------------------------------------------------ leaderboards
		public static void LoadLeaderboard()
		{
			_honor_point_leaderboard = GooglePlayStandIn.GetPlayerScore(AchieveAgent.GetLeaderboardId_ForHonorPoint());
			_league_total_score_leaderboard = GooglePlayStandIn.GetPlayerScore(AchieveAgent.GetLeaderboardId_ForTotalPoint());
		}

		/// <summary>
		/// "android_google_play_score_summit" is sent only when the score was accepted, because its
		/// listeners then reset the points waiting to be sent.
		/// </summary>
		public static void ReportLeaderboard(string id, long score)
		{
			GooglePlayStandIn.SubmitScore(id, score, (GP_GamesResult result) =>
			{
				if (result.isSuccess == false)
				{
					return;
				}

				LoadLeaderboard();
				Messenger<GP_GamesResult>.Broadcast("android_google_play_score_summit", result);
			});
		}

		/// <summary>The player's honor point score on the leaderboard, as last loaded.</summary>
		public static long GetHonorPointFromLeaderBoard()
		{
			return _honor_point_leaderboard;
		}

		/// <summary>The player's league total score on the leaderboard, as last loaded.</summary>
		public static long GetLeagueTotalScoreFromLeaderBoard()
		{
			return _league_total_score_leaderboard;
		}

		public static void ShowLeaderboardUI()
		{
			GooglePlayStandIn.ShowLeaderboardsUI();
		}
	} // class GooglePlayAgent
} // namespace ZaltaRix
