using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Host;
using UnityEngine;
using Xunit;

using ZaltaRix;

namespace Game.Tests
{
	/// <summary>
	/// What every test class starts from: a persistent data folder of its own and a fresh start of the engine, the
	/// stand-ins and the game's static state, so that no test depends on the ones run before it; and the ways the
	/// tests drive the game (the host's boot and commands, the flow state and the open menus).
	/// Each test class is in the "EngineLoop" collection: the engine is one per process, so the classes run one at a time.
	/// </summary>
	public abstract class TestGame : IDisposable
	{
		private const string UserDataPrefab = "02_system/01_prefabs/prefab_user_data";

		protected readonly string _data_path;

		protected TestGame()
		{
			_data_path = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_data_path);
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", _data_path);

			ResetAll();
		}

		public virtual void Dispose()
		{
			ResetAll();
			Directory.Delete(_data_path, true);
		}

		/// <summary>
		/// Everything a test may leave behind: the engine's objects and clock, requests still in flight, the server
		/// and Google Play stand-ins, notifications, the ad result, the device language, and what a new start of the
		/// app has fresh.
		/// </summary>
		private static void ResetAll()
		{
			EngineLoop.Reset();

			GameServer.Reset();
			GooglePlayStandIn.Reset();
			LocalNotificationService.Reset();
			PushNotificationService.Reset();
			UnityAdsHelper.ResultForTest = "finish";
			Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
			// As HostProgram.Boot sets it: no test reaches the network, with or without a boot of its own.
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Start().TrimEnd('/'));

			NewAppStart();
			SetStatic(typeof(GooglePlayAgent), "_is_internet_connected", false);
			SetStatic(typeof(GooglePlayAgent), "_saved_game_impl", null);
			SetStatic(typeof(GooglePlayAgent), "_achievement_dic", new Dictionary<string, GPAchievement>());
			SetStatic(typeof(GooglePlayAgent), "_honor_point_leaderboard", 0L);
			SetStatic(typeof(GooglePlayAgent), "_league_total_score_leaderboard", 0L);

			// A match keeps its counters, gauges and tutorial flags (stage 1192 drops the stars) in statics until the
			// next stage start sets them; every one of them starts at its type's default.
			foreach (FieldInfo field in typeof(InGameCalc).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			InGameHelper.Reset();
			UIInput.current = null;
		}

		/// <summary>
		/// What a new start of the app has fresh: GooglePlayAgent's sign-in and billing (signed out; billing is set up
		/// again, logging in to this test's server), the billing plug-in's listeners and products (Google's purchases
		/// are marked again by the caller) and the unlocks (players and leagues a won match opened would otherwise
		/// come up as unlock panels).
		/// </summary>
		protected static void NewAppStart()
		{
			foreach (string name in new[] { "_is_connected", "_is_user_canceled", "_is_synched_with_saved_game", "_in_app_billing" })
				SetStatic(typeof(GooglePlayAgent), name, null);
			AndroidInAppPurchaseManager.Reset();
			SetStatic(typeof(UnlockManager), "_instance", null);
		}

		protected static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
		}

		// As after a sign-in the player cancelled: the lobby then does not sign in by itself.
		protected static void CancelledSignInBefore()
		{
			SetStatic(typeof(GooglePlayAgent), "_is_user_canceled", true);
		}

		//------------------------------------------------------------------ driving the game

		/// <summary>
		/// Boots through the launcher and runs frames until the lobby shows (at most 30 s of game time), then lets its
		/// entry settle for settle_seconds; until_too is a further condition to wait for with the lobby.
		/// </summary>
		protected static Menu_Lobby BootToLobby(float settle_seconds = 0f, Func<bool> until_too = null)
		{
			HostProgram.Register();
			HostProgram.Boot();
			return WaitForLobby(settle_seconds, until_too);
		}

		protected static Menu_Lobby WaitForLobby(float settle_seconds = 0f, Func<bool> until_too = null)
		{
			StepUntil(() => InState(GameFlowState.LobbyState) && ActiveMenu(MenuType.Menu_Lobby) != null && (until_too == null || until_too()), 30 * 30);
			Assert.Equal(GameFlowState.LobbyState, CurrentState());
			Assert.NotNull(ActiveMenu(MenuType.Menu_Lobby));
			EngineLoop.Run(settle_seconds);
			return Menu<Menu_Lobby>(MenuType.Menu_Lobby);
		}

		/// <summary>Each command as typed at the host, which answers nothing when the command went through.</summary>
		protected static void Run(params string[] commands)
		{
			foreach (string command in commands)
			{
				string output = HostProgram.Execute(command);
				Assert.True(output.Length == 0, command + ": " + output);
			}
		}

		/// <summary>Runs frames until the condition holds, at most max_frames of them.</summary>
		protected static void StepUntil(Func<bool> condition, int max_frames)
		{
			for (int frame = 0; frame < max_frames && !condition(); frame++)
			{
				EngineLoop.Step();
			}
		}

		/// <summary>Runs frames until the condition holds, at most seconds of game time, and fails if it does not.</summary>
		protected static void WaitUntil(Func<bool> condition, float seconds)
		{
			StepUntil(condition, (int)Math.Ceiling(seconds * 30));
			Assert.True(condition());
		}

		protected static GameFlowState CurrentState()
		{
			FieldInfo field = typeof(GameFlowAgent).GetField("_current_game_flow_state", BindingFlags.Instance | BindingFlags.NonPublic);
			return (GameFlowState)field.GetValue(GameFlowAgent.instance);
		}

		protected static bool InState(GameFlowState state)
		{
			return GameFlowAgent.instance != null && CurrentState() == state;
		}

		protected static GameObject ActiveMenu(MenuType menu_type)
		{
			return EngineLoop.AllObjects.FirstOrDefault(go => go.activeInHierarchy
				&& go.GetComponent<Menu_RootComponent>() != null
				&& go.GetComponent<Menu_RootComponent>().menu_type == menu_type);
		}

		protected static T Menu<T>(MenuType menu_type) where T : Component
		{
			GameObject menu = ActiveMenu(menu_type);
			Assert.True(menu != null, menu_type + " is not open");
			return menu.GetComponent<T>();
		}

		/// <summary>The open message box's text, or null without one.</summary>
		protected static string MsgboxText()
		{
			GameObject msgbox = ActiveMenu(MenuType.Menu_MsgBox);
			return msgbox == null ? null : msgbox.GetComponent<Menu_MsgBox>()._label_context.text;
		}

		protected static string Text(int ui_text_id)
		{
			return LocalizeAgent.instance.GetTextForUIText(ui_text_id);
		}

		protected static UserDataManager User
		{
			get { return UserDataManager.instance; }
		}

		/// <summary>From the lobby through the league list to the first league's stage map, on its highest playable stage.</summary>
		protected static void GoToStageMap()
		{
			Run("click Menu_Lobby OnClick_BtnStartGame", "run 2", "click league_comp OnClick_EnterThisLeague", "run 3");
		}

		/// <summary>On from the stage map's "Go" to the locker room.</summary>
		protected static void GoToLockerRoom()
		{
			GoToStageMap();
			Run("click Menu_SelectStage OnClick_BtnGoToPlayReady", "run 2");
			Assert.NotNull(ActiveMenu(MenuType.Menu_GameReady));
		}

		/// <summary>A result button that leaves the match: back in the menus with the match's root gone.</summary>
		protected static void LeaveMatch(string command, MenuType menu_type)
		{
			Run(command);
			StepUntil(() => ActiveMenu(menu_type) != null && InGameMain.Inst == null, 30 * 10);
			Assert.NotNull(ActiveMenu(menu_type));
		}

		//------------------------------------------------------------------ the user data alone

		/// <summary>
		/// The user data prefab without the rest of the game. Loading a saved settings file hands the first-game flag
		/// to GlobalUIAgent.instance; its Start needs the whole UI, so the agent stays disabled: Awake alone sets the
		/// instance.
		/// </summary>
		protected static void RegisterUserData()
		{
			Resources.RegisterPrefab(UserDataPrefab, typeof(UserDataManager), typeof(UserInfoObj));
			GameObject global_ui = new GameObject("global_ui_agent");
			global_ui.AddComponent<GlobalUIAgent>().enabled = false;
		}

		/// <summary>Instantiates the user data prefab; its Start sets the file paths and loads (or creates) every saved record.</summary>
		protected static UserDataManager StartUserData()
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(UserDataPrefab));
			EngineLoop.Step();
			return go.GetComponent<UserDataManager>();
		}
	}
}
