using System;

namespace ZaltaRix
{
	/// <summary>
	/// The game's cloud save on Google Play saved games: one snapshot that holds the whole save
	/// string. When the snapshot on the server conflicts with one saved from another device, the
	/// player picks one on the autosave selection panel.
	/// </summary>
	public class GoogleplaySavedGame_Impl
	{
		private const string SnapshotName = "auto_save";
		private const string SnapshotDescription = "auto save";

		/// <summary>
		/// The snapshot's cover picture is the screen at the end of this frame, so the save goes
		/// to Google Play once that picture is taken.
		/// </summary>
		public void Save(string save_string, long played_time, Action<bool, GP_Snapshot> on_done)
		{
			UnityEngine.GameObject go = new UnityEngine.GameObject("GoogleGameSaveComponent");
			go.AddComponent<GoogleGameSaveComponent>().GenerateScreenshot((UnityEngine.Texture2D cover) =>
			{
				UnityEngine.Object.Destroy(go);
				GooglePlayStandIn.SaveSnapshot(SnapshotName, save_string, SnapshotDescription, cover, played_time, on_done);
			});
		}

		/// <summary>
		/// After a conflict the load finishes when the player has chosen: the selection panel is
		/// closed and the connecting overlay it started is ended before on_done runs.
		/// </summary>
		public void Load(Action<bool, GP_Snapshot> on_done)
		{
			bool had_conflict = false;

			GooglePlayStandIn.LoadSnapshot(SnapshotName, (bool is_success, GP_Snapshot snapshot) =>
			{
				if (had_conflict)
				{
					GlobalUIAgent.instance.CloseMenu(MenuType.Menu_AutosaveSelection);
					GlobalUIAgent.instance.OnEndConnecting();
				}

				on_done(is_success, snapshot);
			},
			(GP_Snapshot snapshot, GP_Snapshot conflict_snapshot, Action<GP_Snapshot> resolve) =>
			{
				had_conflict = true;
				OnConflict(snapshot, conflict_snapshot, resolve);
			});
		}

		/// <summary>
		/// The panel is opened before the broadcast, so it is listening when the two snapshots
		/// arrive. The chosen one goes to resolve, which finishes the load.
		/// </summary>
		private void OnConflict(GP_Snapshot snapshot, GP_Snapshot conflict_snapshot, Action<GP_Snapshot> resolve)
		{
			GlobalUIAgent.instance.OpenMenu(MenuType.Menu_AutosaveSelection, MenuStyle.Floating);
			Messenger<GP_Snapshot, GP_Snapshot, Action<GP_Snapshot>>.Broadcast("popup_autosave_selection_panel", snapshot, conflict_snapshot, resolve);
		}
	} // class GoogleplaySavedGame_Impl
} // namespace ZaltaRix
