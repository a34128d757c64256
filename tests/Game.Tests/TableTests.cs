/*
 * Checks that the shipped tables, once loaded by ResourceFactory, hold the rows and English texts
 * the game's scripts ask for by fixed id or enum key. Each test starts from the state TestGame's
 * constructor leaves behind. This class's constructor then loads the tables and sets the language,
 * so every getter and text call in the tests reads the same data. One test follows row links
 * (stage to next stage, league names, talk chains) and matches exact strings. The other shows that
 * row getters return null for unknown ids, while text lookups throw.
 */
using System;

using UnityEngine;
using Xunit;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace Game.Tests
{
	[Collection("EngineLoop")]
	public class TableTests : TestGame
	{
		public TableTests()
		{
			// The base constructor has already reset the engine, so the tables load into a fresh
			// game; every getter below depends on this call.
			new GameObject("prefab_resource_factory").AddComponent<ResourceFactory>().LoadTables();
			// English is fixed here so that the exact string assertions below hold on any machine
			// language.
			new GameObject("prefab_localizing_comp").AddComponent<LocalizeAgent>()._current_language_type = SystemLanguage.English;
		}

		[Fact]
		public void ShippedTablesGiveTheRowsAndTextsTheScriptsAskFor()
		{
			// Only the key's length is checked, not its content.
			Assert.Equal(64, ResourceFactory.instance.TdbVersionKey.Length);

			// The first league and stage, and the chain that opens the next stage and league.
			TableStage first_stage = ExcelAgent.GetTableStage((int)KeyEnum_TableStage.STAGE_01);
			Assert.Equal(1192, first_stage.stage_id);
			Assert.Equal(1289, first_stage.league_id);
			Assert.Equal(0, first_stage.custom_mission_id);
			// Two next_stage_id hops from stage 01 reach the third stage; the stage after it
			// belongs to the next league.
			TableStage third_stage = ExcelAgent.GetTableStage(ExcelAgent.GetTableStage(first_stage.next_stage_id).next_stage_id);
			TableStage next_league_stage = ExcelAgent.GetTableStage(third_stage.next_stage_id);
			Assert.Equal((int)KeyTableEnum.LEAGUE_LIGA, next_league_stage.league_id);
			// A higher sort_index for LIGA than for SEGONDA is what the league order relies on.
			Assert.True(ExcelAgent.GetTableLeague(KeyTableEnum.LEAGUE_LIGA).sort_index > ExcelAgent.GetTableLeague(KeyTableEnum.LEAGUE_SEGONDA).sort_index);
			Assert.Equal("1_1", first_stage.block_level_1st);

			Assert.Equal("pc_kavini", ExcelAgent.GetTablePlayer((int)KeyEnum_TablePlayer.KAKA_FREE_CHARGE).char_model_name);
			Assert.NotNull(ExcelAgent.GetTablePlayer(1520));
			Assert.NotNull(ExcelAgent.GetTableTrainer((int)KeyTableEnum.TRAINER_MAGNET));
			Assert.NotNull(ExcelAgent.GetTableDoctor((int)KeyTableEnum.DOCTOR_HPUPGATE));
			Assert.NotNull(UISupportAgent.GetTableItem((int)KeyTableEnum.CIM_ULTSHOOTGAGE));
			Assert.NotNull(UISupportAgent.GetTableAchieve((int)KeyEnum_TableAchieve.ACHIEVE_ID_HONOR_POINT_1));
			Assert.NotNull(UISupportAgent.GetTableDailyMission(2577));
			Assert.NotNull(UISupportAgent.GetTableLogInReward(2591));
			Assert.NotNull(ExcelAgent.GetCustomMission(UISupportAgent.GetTableDailyMission(2583).mission_id_005));
			// The player list built from the table must hold exactly 12 players.
			Assert.Equal(12, ExcelAgent.GetAllPlayerListFromTable().Count);

			// Every id the saved records hold by name has its row.
			foreach (int id in Enum.GetValues(typeof(KeyEnum_TablePlayer)))
			{
				// Id 0 is the one player key allowed without a row; stage and achievement keys get
				// no such exemption.
				Assert.True(id == 0 || ExcelAgent.GetTablePlayer(id) != null, "player " + id);
			}
			foreach (int id in Enum.GetValues(typeof(KeyEnum_TableStage)))
			{
				Assert.NotNull(ExcelAgent.GetTableStage(id));
			}
			foreach (int id in Enum.GetValues(typeof(KeyEnum_TableAchieve)))
			{
				Assert.NotNull(UISupportAgent.GetTableAchieve(id));
			}

			LocalizeAgent texts = LocalizeAgent.instance;
			Assert.Equal("Not enough coins.", texts.GetTextForUIText(KeyTableEnum.AppUIText_2223));
			Assert.Equal("Quit the game?", texts.GetTextForUIText(2300));
			Assert.Equal("A new version is available. Update now?", texts.GetTextForUIText(2444));
			Assert.Equal("OK", texts.GetTextForUIText(KeyTableEnum.text_main_929_confirm));
			Assert.Equal("Saved data updated.", texts.GetTextForUIText(UIText.UI_TXT_SAVED_DATA_UPDATE_COMPLETED));
			Assert.Equal("HP", texts.GetTextForTutorial((KeyTableEnum)UITableKeySet.KEY_IN_TUTORIAL_1));
			Assert.Equal("No damage 20 s!", texts.GetTextForStringUi(KeyTableEnum.NO_DAMAGE_MSG_1));
			Assert.NotEmpty(texts.GetTextForLoading(KeyTableEnum.STRING_INGAME_TIP_RANDOM_6));
			Assert.NotEmpty(texts.GetTextForLoading(2663));
			Assert.Equal("Kavini", texts.GetTextForPlayer(ExcelAgent.GetTablePlayer(1258).name_id));
			Assert.Equal("Segonda League", texts.GetTextForLeague(ExcelAgent.GetTableLeague(1289).name_id));
			// The mission text is a format string; with argument 3 it must read "Score 3 goals".
			Assert.Equal("Score 3 goals", string.Format(texts.GetTextForMission(ExcelAgent.GetCustomMission(1211).ui_condition_name), 3));

			// The doctor's tutorial talk is a chain that ends at next_string_id 0; the tips chain
			// holds 19 lines.
			TableStringTalk talk = ExcelAgent.GetTableStringTalk(KeyTableEnum.LIT_TEAM_DOCTOR_TUTORIAL);
			// The loop stops at the line whose next_string_id is 0, so that last line's text is
			// not checked. A broken link gives a null row and ends the test with an exception.
			while (talk.next_string_id != 0)
			{
				Assert.NotEmpty(texts.GetTextForTalk(talk.string_id));
				talk = ExcelAgent.GetTableStringTalk(talk.next_string_id);
			}
			TableStringTalk tip = ExcelAgent.GetTableStringTalk(KeyTableEnum.LIT_ACHIEVE_TEXT);
			// Eighteen hops from the chain's first line land on its 19th and last line.
			for (int i = 0; i < 18; i++)
			{
				tip = ExcelAgent.GetTableStringTalk(tip.next_string_id);
			}
			Assert.Equal("Keep going, champion!", texts.GetTextForTalk(tip.string_id));
		}

		[Fact]
		public void MissingIdTakesTheCallersPath()
		{
			// The table getters return null for an id with no row ...
			Assert.Null(ExcelAgent.GetTableStage(1));
			Assert.Null(ExcelAgent.GetTablePlayer(1));
			// For log-in rewards, id 0 has no row either.
			Assert.Null(UISupportAgent.GetTableLogInReward(0));
			Assert.Null(ExcelAgent.GetTableStringUI(1));

			// ... and a text lookup uses the row unchecked, so a missing text id throws.
			Assert.Throws<NullReferenceException>(() => LocalizeAgent.instance.GetTextForUIText(1));
		}
	}
}
