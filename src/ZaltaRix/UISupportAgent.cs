using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZaltaRix
{
	public class UISupportAgent
	{
		// sorting comparisons
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>	compare_sort_index_player_table = (player_1, player_2) => player_1.sort_index.CompareTo(player_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>	compare_sort_index_shop_player_table = (player_1, player_2) => player_1.sort_index.CompareTo(player_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>	compare_sort_index_player_manager = (player_1, player_2) => player_1.sort_index.CompareTo(player_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague>	compare_sort_index_league_table = (league_1, league_2) => league_1.sort_index.CompareTo(league_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>	compare_sort_index_normal_stage_table = (stage_1, stage_2) => stage_1.sort_index.CompareTo(stage_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>	compare_sort_index_custom_stage_table = (stage_1, stage_2) => stage_1.sort_index.CompareTo(stage_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy>	compare_sort_index_shop_energy_table = (table_1, table_2) => table_1.sort_index.CompareTo(table_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase>	compare_sort_index_google_purchase_table = (table_1, table_2) => table_1.sort_index.CompareTo(table_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>	compare_sort_index_player_table_for_shop = (table_1, table_2) => table_1.sort_index.CompareTo(table_2.sort_index);
		private static System.Comparison<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage>	compare_sort_index_shop_package_table = (table_1, table_2) => table_1.sort_index.CompareTo(table_2.sort_index);
		
		// methods		
		public static void GetFieldPlayerBuyingCondition( ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player, out bool buying_coin, out bool buying_cash, out int price )
		{
			if( table_player.price_coin > 0 )
			{
				buying_coin = true;
				buying_cash = false;
				price = table_player.price_coin;
			}
			else
			{
				buying_coin = false;
				buying_cash = true;
				price = ( LocalizeAgent.instance._current_language_type == SystemLanguage.Korean ) ? table_player.price_kor : table_player.price_eng;
			}
		}
		
		public static void GetTrainerBuyingCondition( ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer, out bool buying_coin, out bool buying_cash, out int price )
		{
			if( table_trainer.price_coin > 0 )
			{
				buying_coin = true;
				buying_cash = false;
				price = table_trainer.price_coin;
			}
			else
			{
				buying_coin = false;
				buying_cash = true;
				price = table_trainer.price_cup;
			}
		}
		
		public static void GetTeamDoctorBuyingCondition( ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor table_doctor, out bool buying_coin, out bool buying_cash, out int price )
		{
			if( table_doctor.price_coin > 0 )
			{
				buying_coin = true;
				buying_cash = false;
				price = table_doctor.price_coin;
			}
			else
			{
				buying_coin = false;
				buying_cash = true;
				price = table_doctor.price_cup;
			}
		}
		
		public static void GetShopEnergyBuyingCondition( ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy table_shop_energy, out bool buying_coin, out bool buying_cash, out int price )
		{
			if( table_shop_energy.price_coin > 0 )
			{
				buying_coin = true;
				buying_cash = false;
				price = table_shop_energy.price_coin;
			}
			else
			{
				buying_coin = false;
				buying_cash = true;
				price = table_shop_energy.price_cup;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> GetTableFieldPlayerSortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> list_table_player = ExcelAgent.GetAllPlayerListFromTable();
			list_table_player.Sort( compare_sort_index_player_table );
			return list_table_player;
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> GetTableFieldPlayerListForShop()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> origin = ExcelAgent.GetAllPlayerListFromTable();
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> list_player_table = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>();
			
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( origin[i].is_event == 0 )
				{
					list_player_table.Add( origin[i] );
				}
			}
			
			list_player_table.Sort( compare_sort_index_shop_player_table );
			return list_player_table;
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> GetTableFieldPlayerListForPlayerManager()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> origin = ExcelAgent.GetAllPlayerListFromTable();
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> list_player_table = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>();
			
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				list_player_table.Add( origin[i] );
			}
			list_player_table.Sort( compare_sort_index_player_manager );
			return list_player_table;
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer GetTablePlayer( int player_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> table_player_table = ResourceFactory.instance.TableManager.TablePlayer;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player = null;
			if( table_player_table.TryGetValue( player_id, out table_player ) )
			{
				return table_player;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor GetTableDoctor( int doctor_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor> table_doctor_table = ResourceFactory.instance.TableManager.TableDoctor;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor table_doctor = null;
			if( table_doctor_table.TryGetValue( doctor_id, out table_doctor ) )
			{
				return table_doctor;
			}
			else
			{
				return null;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer> GetListTableTrainer()
		{
			return ResourceFactory.instance.TableManager.TableTrainer.Values;
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor> GetListTableDoctor()
		{
			return ResourceFactory.instance.TableManager.TableDoctor.Values;
		}
		
		// leauge_data   stage_data
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague GetTableLeague( int league_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague table_league = null;
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague> table_league_table = ResourceFactory.instance.TableManager.TableLeague;
			if( table_league_table.TryGetValue( league_id, out table_league ) )
			{
				return table_league;
			}
			else
			{
				return null;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague> GetTableLeagueSortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague> list_league_table = ResourceFactory.instance.TableManager.TableLeague.Values;
			
			list_league_table.Sort( compare_sort_index_league_table );
			return list_league_table;
		}
		
		public static List<MissionDataSet> GetDailyMissionStageList()
		{
			List<MissionDataSet> list_mission_set = new List<MissionDataSet>();
			
			System.DateTime now = System.DateTime.Now;
			int daily_mission_index = GetDailyMissionIdForDailyMission( now.DayOfWeek );		
			SoccerKingLeague.Common.TableObject.TableDailymission table_daily_mission = GetTableDailyMission( daily_mission_index );
			
			list_mission_set.Add( GetMissionStageSet( table_daily_mission.mission_id_001, table_daily_mission.reward_item_001 ) );
			list_mission_set.Add( GetMissionStageSet( table_daily_mission.mission_id_002, table_daily_mission.reward_item_002 ) );
			list_mission_set.Add( GetMissionStageSet( table_daily_mission.mission_id_003, table_daily_mission.reward_item_003 ) );
			list_mission_set.Add( GetMissionStageSet( table_daily_mission.mission_id_004, table_daily_mission.reward_item_004 ) );
			list_mission_set.Add( GetMissionStageSet( table_daily_mission.mission_id_005, table_daily_mission.reward_item_005 ) );
			
			return list_mission_set;
		}
		
		public static void GetDailyMissionStageListClassifiedAsDifficulty( out List<int> list_mission_stage_easy, out List<int> list_mission_stage_normal, out List<int> list_mission_stage_hard )
		{
			System.DateTime now = System.DateTime.Now;
			int daily_mission_index = GetDailyMissionIdForDailyMission( now.DayOfWeek );		
			SoccerKingLeague.Common.TableObject.TableDailymission table_daily_mission = GetTableDailyMission( daily_mission_index );
			
			List<int> list_easy = new List<int>();
			List<int> list_normal = new List<int>();
			List<int> list_hard = new List<int>();
			
			AddMissionStageForClassifiedList( table_daily_mission.mission_id_001, list_easy, list_normal, list_hard );
			AddMissionStageForClassifiedList( table_daily_mission.mission_id_002, list_easy, list_normal, list_hard );
			AddMissionStageForClassifiedList( table_daily_mission.mission_id_003, list_easy, list_normal, list_hard );
			AddMissionStageForClassifiedList( table_daily_mission.mission_id_004, list_easy, list_normal, list_hard );
			AddMissionStageForClassifiedList( table_daily_mission.mission_id_005, list_easy, list_normal, list_hard );
			
			list_mission_stage_easy = list_easy;
			list_mission_stage_normal = list_normal;
			list_mission_stage_hard = list_hard;
		}
		
		public static MissionDataSet GetDailyMissionData( List<MissionDataSet> list_mission_data_whole, int focused_stage_id )
		{
			int list_size = list_mission_data_whole.Count;
			for( int list_set_index = 0 ; list_set_index < list_size ; ++list_set_index )
			{
				for( int stage_data_index = 0 ; stage_data_index < list_mission_data_whole[ list_set_index ].list_stage_data.Count ; ++stage_data_index )
				{
					if( list_mission_data_whole[ list_set_index ].list_stage_data[ stage_data_index ].stage_id == focused_stage_id )
					{
						return list_mission_data_whole[ list_set_index ];
					}
				}
			}
			
			return null;
		}
		
		public static int GetIndexForMissionStageInMissionDataSet( MissionDataSet mission_data, int focused_stage_id )
		{
			for( int stage_data_index = 0 ; stage_data_index < mission_data.list_stage_data.Count ; ++stage_data_index )
			{
				if( mission_data.list_stage_data[ stage_data_index ].stage_id == focused_stage_id )
				{
					return stage_data_index;
				}
			}
			
			return -1;
		}
		
		private static MissionDataSet GetMissionStageSet( int initial_stage_id, int reward_item_id )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage_data = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();		
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage first_stage = GetTableStage( initial_stage_id );
			list_stage_data.Add( first_stage );
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage second_stage = GetTableStage( first_stage.next_stage_id );
			list_stage_data.Add( second_stage );
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage third_stage = GetTableStage( second_stage.next_stage_id );
			list_stage_data.Add( third_stage );
			
			return new MissionDataSet() { list_stage_data = list_stage_data, reward_item_id = reward_item_id };
		}
		
		private static void AddMissionStageForClassifiedList( int initial_stage_id, List<int> list_easy, List<int> list_normal, List<int> list_hard )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage_data = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();	
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage first_stage = GetTableStage( initial_stage_id );
			list_easy.Add( first_stage.stage_id );
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage second_stage = GetTableStage( first_stage.next_stage_id );
			list_normal.Add( second_stage.stage_id );
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage third_stage = GetTableStage( second_stage.next_stage_id );
			list_hard.Add( third_stage.stage_id );
		}
		
		public static int GetRewardMissionStageIdAsDifficultyIndex( int index_difficulty )
		{
			switch( index_difficulty )
			{
				case 0:
					return 2619;
				case 1:
					return 2620;
				case 2:
					return 2621;
				default:
					return -1;
			}
		}

		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> GetMissionStageSortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();
			
			List <ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> origin = ResourceFactory.instance.TableManager.TableStage.Values;
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( IsThisStageNormalStage( origin[i] ) )
				{
					continue;
				}
				
				list_stage.Add( origin[i] );
			}
			list_stage.Sort( compare_sort_index_custom_stage_table );
			return list_stage;
		}
		
		public static List< List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> > BunchListStageWithDefinedSize( List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage_data, int list_size )
		{
			List< List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> > bunched_list_stage = new List< List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> >();
			
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> temp_list = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();
			int temp_counter = 0;
			for( int i = 0, count = list_stage_data.Count ; i < count ; ++i )
			{
				temp_list.Add( list_stage_data[i] );
				++temp_counter;
				if( temp_counter >= list_size )
				{
					temp_counter = 0;
					bunched_list_stage.Add( temp_list );
					temp_list = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();
				}
			}
			
			if( temp_list.Count != 0 )
			{
				bunched_list_stage.Add( temp_list );
			}

			return bunched_list_stage;
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage GetTableStage( int stage_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage = null;
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> table_stage_table = ResourceFactory.instance.TableManager.TableStage;
			if( table_stage_table.TryGetValue( stage_id, out table_stage ) )
			{
				return table_stage;
			}
			else
			{
				return null;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> GetListTableStageForLeague( int league_id )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage>();
			
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> origin = ResourceFactory.instance.TableManager.TableStage.Values;
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( origin[i].league_id == league_id )
				{
					list_stage.Add( origin[i] );
				}
			}
			
			list_stage.Sort( compare_sort_index_normal_stage_table );
			return list_stage;
		}
		
		public static int GetStageCountInLeague( int league_id )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> origin = ResourceFactory.instance.TableManager.TableStage.Values;
			
			int count = 0;
			
			for( int i = 0, limit = origin.Count ; i < limit ; ++i )
			{
				if( origin[i].league_id == league_id )
				{
					count = count + 1;
				}
			}
			
			return count;
		}
		
		public static bool IsThisStageNormalStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			return ( table_stage.custom_mission_id == 0 );
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission GetTableCustomMission( int custom_mission_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission table_custom_mission = null;
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission> table_custom_mission_table = ResourceFactory.instance.TableManager.TableCustommission;
			if( table_custom_mission_table.TryGetValue( custom_mission_id, out table_custom_mission ) )
			{
				return table_custom_mission;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableMissionreward GetTableMissionReward( int mission_reward_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableMissionreward table_mission_reward = null;
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableMissionreward> table_mission_reward_table = ResourceFactory.instance.TableManager.TableMissionreward;
			if( table_mission_reward_table.TryGetValue( mission_reward_id, out table_mission_reward ) )
			{
				return table_mission_reward;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward GetTableReward( int reward_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward = null;
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward> table_reward_table = ResourceFactory.instance.TableManager.TableReward;
			if( table_reward_table.TryGetValue( reward_id, out table_reward ) )
			{
				return table_reward;
			}
			else
			{
				return null;
			}
		}
		
		// item data
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> GetListTableItemOfTypeConsumableForInitialization() // only for initializeation
		{
			return ResourceFactory.instance.TableManager.TableItem.Values;
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> GetListTableItemOfTypeConsumable()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> list_item = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem>();
			
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> origin = ResourceFactory.instance.TableManager.TableItem.Values;
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( origin[i].item_id == (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem.CHANGE_PLAYER ) // sudden_player_change
				{
					continue;
				}
			
				list_item.Add( origin[i] );
			}
			
			return list_item;
		}
					
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem GetTableItem( int item_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> table_item_table = ResourceFactory.instance.TableManager.TableItem;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item = null;
			if( table_item_table.TryGetValue( item_id, out table_item ) )
			{
				return table_item;
			}
			else
			{
				return null;
			}
		}
		
		public static void GetItemBuyingCondition( ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item, out bool buying_coin, out bool buying_cash, out int price )
		{
			if( table_item.price_coin > 0 )
			{
				buying_coin = true;
				buying_cash = false;
				price = table_item.price_coin;
			}
			else
			{
				buying_coin = false;
				buying_cash = true;
				price = table_item.price_cup;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer GetTableTrainer( int trainer_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer>	table_trainer_table = ResourceFactory.instance.TableManager.TableTrainer;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer = null;
			if( table_trainer_table.TryGetValue( trainer_id, out table_trainer ) )
			{
				return table_trainer;
			}
			else
			{
				return null;
			}
		}
		
		public static string GetTrainerSkillIncreaseValue( int trainer_id )
		{
			switch( trainer_id )
			{
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableTrainer.TRAINER_MAGNET:
					return Constant_Design.TRAINER_MUJEOK_MAGNET_TIME_ADDED.ToString();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableTrainer.TRAINER_TUMBLETRAP:
					return Constant_Design.TRAINER_TUMBLE_MUSEOK_TIME_ADDED.ToString();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableTrainer.TRAINER_SHOOTUP:
					return Constant_Design.TRAINER_SHOOTING_GAUGE_UP_FOR_UI.ToString();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableTrainer.TRAINER_SIDESPEED:
					return Constant_Design.TRAINER_SIDE_MOVE_UP_FOR_UI.ToString();
				default:
					return string.Empty;
			}
		}
		
		public static string GetMoneyPriceForShopCoinAsCountry( ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_google_purchase )
		{
			string current_loacl_code = LocalizeAgent.instance.GetCultureInfoKeyName();
			if( current_loacl_code == "ko-KR" )
			{
				return table_google_purchase.price_kor.ToString( "c", new System.Globalization.CultureInfo( current_loacl_code ) );
			}
			else
			{
				float temp_price = (float)table_google_purchase.price_eng * 0.01f;
				return temp_price.ToString( "c", new System.Globalization.CultureInfo( "en-US" ) );
			}
		}
		
		public static string GetMoneyPriceForShopPackageAsCountry( ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage table_shop_package )
		{
			string current_loacl_code = LocalizeAgent.instance.GetCultureInfoKeyName();
			if( current_loacl_code == "ko-KR" )
			{
				return table_shop_package.price_kor.ToString( "c", new System.Globalization.CultureInfo( current_loacl_code ) );
			}
			else
			{
				float temp_price = (float)table_shop_package.price_eng * 0.01f;
				return temp_price.ToString( "c", new System.Globalization.CultureInfo( "en-US" ) );
			}
		}
		
		public static string GetMoneyPriceForCountry( int price )
		{
			System.Globalization.CultureInfo current_loacl_code = new System.Globalization.CultureInfo( LocalizeAgent.instance.GetCultureInfoKeyName() );		
			return price.ToString( "c", current_loacl_code );
		}

		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy> GetTableShopEnergySortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy> list_shop_energy_table = ResourceFactory.instance.TableManager.TableShopEnergy.Values;
			
			list_shop_energy_table.Sort( compare_sort_index_shop_energy_table );
			return list_shop_energy_table;
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy GetTableShopEnergy( int shop_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy> table_shop_energy_table = ResourceFactory.instance.TableManager.TableShopEnergy;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy table_shop_energy = null;
			if( table_shop_energy_table.TryGetValue( shop_id, out table_shop_energy ) )
			{
				return table_shop_energy;
			}
			else
			{
				return null;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase> GetTableGooglePurchaseSortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase> list_google_purchase_table = ResourceFactory.instance.TableManager.TableGooglePurchase.Values;
			
			list_google_purchase_table.Sort( compare_sort_index_google_purchase_table );
			return list_google_purchase_table;
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> GetPlayerSortedListForShop()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> player_list = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>();
		
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> origin = ResourceFactory.instance.TableManager.TablePlayer.Values;
			for( int i = 0, limit = origin.Count ; i < limit ; ++i )
			{
				if( origin[i].player_id == (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_KAVINI // kavini 
				|| origin[i].player_id == (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SCIMITAR ) // scimitar
				{
					continue; // no need for shop
				}
				
				if( origin[i].is_event > 0 )
				{
					continue;
				}
				
				player_list.Add( origin[i] );
			}
			
			player_list.Sort( compare_sort_index_player_table_for_shop );
			return player_list;
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase GetTableGooglePurchase( int google_purchase_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase> table_google_purchase_table = ResourceFactory.instance.TableManager.TableGooglePurchase;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_google_purchase = null;
			
			if( table_google_purchase_table.TryGetValue( google_purchase_id, out table_google_purchase ) )
			{
				return table_google_purchase;
			}
			else
			{
				return null;
			}
		}

		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage> GetTableShopPackageSortedList()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage> list_shop_package_table = ResourceFactory.instance.TableManager.TableShopPackage.Values;
			
			list_shop_package_table.Sort( compare_sort_index_shop_package_table );
			return list_shop_package_table;
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage GetTableShopPackage( int package_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage> table_shop_package_table = ResourceFactory.instance.TableManager.TableShopPackage;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage table_shop_package = null;
			if( table_shop_package_table.TryGetValue( package_id, out table_shop_package ) )
			{
				return table_shop_package;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve GetTableAchieve( int achieve_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve> table_achieve_table = ResourceFactory.instance.TableManager.TableAchieve;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve table_achieve = null;
			if( table_achieve_table.TryGetValue( achieve_id, out table_achieve ) )
			{
				return table_achieve;
			}
			else
			{
				return null;
			}
		}
		
		public static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve> GetListTableAchieveForObjectiveType( int achieve_objective_type )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve> origin = ResourceFactory.instance.TableManager.TableAchieve.Values;
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve> exctracted = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableAchieve>();
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( origin[i].achieve_objective_type == achieve_objective_type )
				{
					exctracted.Add( origin[i] );
				}
			}
			return exctracted;
		}
		
		public static string GetGameTipForLoadingGameStart()
		{
			int random_index = Random.Range( 0, 8 );
			
			int key_tip_value = 0;
			switch( random_index )
			{
				case 0:
					key_tip_value = 2458;
					break;
				case 1:
					key_tip_value = 2459;
					break;
				case 2:
					key_tip_value = 2460;
					break;
				case 3:
					key_tip_value = 2461;
					break;
				case 4:
					key_tip_value = 2462;
					break;
				case 5:
					key_tip_value = 2463;
					break;
				case 6:
					key_tip_value = 2662;
					break;
				case 7:
					key_tip_value = 2663;
					break;
				default:
					key_tip_value = 2458;
					break;
			}
			
			return LocalizeAgent.instance.GetTextForLoading( key_tip_value );
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableLoginreward GetTableLogInReward( int login_reward_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableLoginreward> table_login_reward_table = ResourceFactory.instance.TableManager.TableLoginreward;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLoginreward table_login_reward = null;
			if( table_login_reward_table.TryGetValue( login_reward_id, out table_login_reward ) )
			{
				return table_login_reward;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableNodamagereward GetTableNoDamageReward( int no_damage_reward_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableNodamagereward> table_no_damage_reward_table = ResourceFactory.instance.TableManager.TableNodamagereward;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableNodamagereward table_no_damage_reward = null;
			if( table_no_damage_reward_table.TryGetValue( no_damage_reward_id, out table_no_damage_reward ) )
			{
				return table_no_damage_reward;
			}
			else
			{
				return null;
			}
		}
		
		public static ZaltaRix.SoccerKingLeague.Common.TableObject.TableDailymission GetTableDailyMission( int daily_mission_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TDB.TableProxy<ZaltaRix.SoccerKingLeague.Common.TableObject.TableDailymission> table_daily_mission_table = ResourceFactory.instance.TableManager.TableDailymission;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableDailymission table_daily_mission = null;
			if( table_daily_mission_table.TryGetValue( daily_mission_id, out table_daily_mission ) )
			{
				return table_daily_mission;
			}
			else
			{
				return null;
			}
		}
		
		public static void GetRewardItemForDailyMissionClear( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, out int reward_item_id, out int reward_item_count )
		{
			// 00시 넘어가면서 클리어 하는 거 방지 위해 시작 시간 기준으로 미션 선정
			System.DateTime start_time = GlobalUIAgent.instance.start_time_daily_mission;
			int daily_mission_index = GetDailyMissionIdForDailyMission( start_time.DayOfWeek );			
			SoccerKingLeague.Common.TableObject.TableDailymission cleared_mission = GetTableDailyMission( daily_mission_index );
			
			if( cleared_mission.mission_id_001 == table_stage.stage_id )
			{
				reward_item_id = cleared_mission.reward_item_001;
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_EASY_MISSION_CLEAR;
				return;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage first_stage = GetTableStage( cleared_mission.mission_id_001 );
			if( first_stage.next_stage_id == table_stage.stage_id )
			{
				reward_item_id = cleared_mission.reward_item_001;
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_NORMAL_MISSION_CLEAR;
				return;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage second_stage = GetTableStage( first_stage.next_stage_id );
			if( second_stage.next_stage_id == table_stage.stage_id )
			{
				reward_item_id = cleared_mission.reward_item_001;
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_HARD_MISSION_CLEAR;
				return;
			}

			int reward_item_count_temp;
			if( IsThisMissionStageContainStageSelected( table_stage.stage_id, cleared_mission.mission_id_001, out reward_item_count_temp ) )
			{
				reward_item_id = cleared_mission.reward_item_001;
				reward_item_count = reward_item_count_temp;
				return;
			}
			
			if( IsThisMissionStageContainStageSelected( table_stage.stage_id, cleared_mission.mission_id_002, out reward_item_count_temp ) )
			{
				reward_item_id = cleared_mission.reward_item_002;
				reward_item_count = reward_item_count_temp;
				return;
			}
			
			if( IsThisMissionStageContainStageSelected( table_stage.stage_id, cleared_mission.mission_id_003, out reward_item_count_temp ) )
			{
				reward_item_id = cleared_mission.reward_item_003;
				reward_item_count = reward_item_count_temp;
				return;
			}
			
			if( IsThisMissionStageContainStageSelected( table_stage.stage_id, cleared_mission.mission_id_004, out reward_item_count_temp ) )
			{
				reward_item_id = cleared_mission.reward_item_004;
				reward_item_count = reward_item_count_temp;
				return;
			}
			
			if( IsThisMissionStageContainStageSelected( table_stage.stage_id, cleared_mission.mission_id_005, out reward_item_count_temp ) )
			{
				reward_item_id = cleared_mission.reward_item_005;
				reward_item_count = reward_item_count_temp;
				return;
			}
			
			reward_item_id = 0;
			reward_item_count = 0;
		}
		
		private static bool IsThisMissionStageContainStageSelected( int stage_id, int mission_stage_id_in_table, out int reward_item_count )
		{
			if( mission_stage_id_in_table == stage_id )
			{
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_EASY_MISSION_CLEAR;
				return true;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage first_stage = GetTableStage( mission_stage_id_in_table );
			if( first_stage.next_stage_id == stage_id )
			{
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_NORMAL_MISSION_CLEAR;
				return true;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage second_stage = GetTableStage( first_stage.next_stage_id );
			if( second_stage.next_stage_id == stage_id )
			{
				reward_item_count = Constant_Design.REWARD_ITEM_COUNT_FOR_HARD_MISSION_CLEAR;
				return true;
			}
			
			reward_item_count = 0;
			return false;
		}
		
		public static MenuType FindMenuType( Transform t )
		{
			return t.GetComponent<Menu_RootComponent>().menu_type;
		}
		
		public static void ReturnPreviousMenu( MenuType current_menu )
		{
			MenuType stacked = GlobalUIAgent.instance.GetStackedUIMenu();
			while( current_menu == stacked )
			{
				if( GlobalUIAgent.instance.GetStackedUIMenuSize() <= 0 )
				{
					stacked = MenuType.Menu_Lobby;
					break;
				}
				
				stacked = GlobalUIAgent.instance.GetStackedUIMenu();
			}
			
			GlobalUIAgent.instance.OpenMenu( stacked, MenuStyle.Exclusive );
		}
		
		public static Texture2D LoadLeagueEmblem( int league_id )
		{
			SoccerKingLeague.Common.TableObject.TableLeague		table_league = GetTableLeague( league_id );
			return LoadLeagueTexture( table_league );
		}
		
		public static Texture2D LoadLeagueTexture( SoccerKingLeague.Common.TableObject.TableLeague table_league )
		{
			return LoadTextureImage( "01_ui/05_league_emblem/", table_league.league_icon_name );
		}
		
		private static Texture2D LoadTextureImage( string path, string image_name )
		{
			return Resources.Load( path + image_name ) as Texture2D;
		}
		
		public static Texture2D LoadStageEmblem( SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			return LoadTextureImage( "01_ui/06_stage_emblem/", table_stage.stage_icon_name );
		}
		
		public static Texture2D LoadNationalEmblem( SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			return LoadTextureImage( "01_ui/14_national_emblem/", table_stage.stage_flag_name );
		}
		
		public static Texture2D LoadDisposableItemIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item )
		{
			return LoadTextureImage( "01_ui/04_consumable_item_icon/", table_item.icon_name );
		}
		
		public static Texture2D LoadCharacterGameIcon( SoccerKingLeague.Common.TableObject.TablePlayer table_player )
		{
			return LoadTextureImage( "01_ui/07_field_player_icon/", table_player.char_game_icon_name );
		}
		
		public static Texture2D LoadTrainerIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer )
		{
			return LoadTextureImage( "01_ui/08_trainer_image/", table_trainer.char_icon_name );
		}
		
		public static Texture2D LoadTeamDoctorIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor table_doctor )
		{
			return LoadTextureImage( "01_ui/09_team_doctor/", table_doctor.char_icon_name );
		}
		
		public static Texture2D LoadTeamDoctorBgIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableDoctor table_doctor )
		{
			return LoadTextureImage( "01_ui/09_team_doctor/", table_doctor.char_background_name );
		}
		
		public static Texture2D LoadShopCashIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_googlepurcahse )
		{
			return LoadTextureImage( "01_ui/10_cup_shop/", table_googlepurcahse.icon_name );
		}
		
		public static Texture2D LoadShopEnergyIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy table_shop_energy )
		{
			return LoadTextureImage( "01_ui/11_energy_shop/", table_shop_energy.icon_name );
		}
		
		public static Texture2D LoadShopCoinIcon( ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_googlepurcahse )
		{
			return LoadTextureImage( "01_ui/12_coin_shop/", table_googlepurcahse.icon_name );
		}
		
		public static Texture2D LoadCustomMissionIcon( SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			return LoadTextureImage( "01_ui/13_mission_stage/", table_stage.stage_icon_name );
		}
		
		// for menu lobby
		public static string GetSpriteNameForBuyingMeans( bool buy_coin, bool buy_cash )
		{
			if( buy_coin == true )
			{
				return "icon_coin";
			}
			else if( buy_cash == true )
			{
				return string.Empty; // this mean buy_cup, we have no sprite for buy_cup at this moment
			}
			else
			{
				return "icon_coin";
			}
		}
		
		// for menu pages
		public static List<T> GetListExtranctedFromWholeList<T>( List<T> list_member, int start, int size )
		{
			List<T> extracted_list = new List<T>();
			int count = list_member.Count;
			for( int i = start + size, j = start ; j < i ; ++j )
			{
				if( count > j )
				{
					extracted_list.Add( list_member[j] );
				}
			}
			return extracted_list;
		}
		
		public static IEnumerator WriteStringWithTypingStyle( UILabel label, string context, float typing_speed, float interval_to_show )
		{
			label.text = string.Empty;
			int text_char_count = context.Length;
			int char_increased_in_a_interval = Mathf.RoundToInt( typing_speed / 60.0f );
			int end_point = 0;
			string text_to_show = string.Empty;
			
			while( text_to_show.Length < text_char_count )
			{
				label.text = text_to_show;
				yield return new WaitForSeconds( interval_to_show );
				
				end_point = end_point + char_increased_in_a_interval;
				if( end_point >= text_char_count )
				{
					break;
				}
				
				text_to_show = context.Remove( end_point );
				
			}
			
			label.text = context;
			
			yield return null;
		}
		
		public static InAppProduct GetInAppProductEnumForBuyingPlayer( int player_id )
		{
			switch( player_id )
			{			
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_BREATH_STEALER: // 숨스틸러
					return ( IsBuyingPlayerDCCondition() ? InAppProduct.PRODUCT_HALF_1 : InAppProduct.PRODUCT_1 );
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_TERROR: // 테러
					return ( IsBuyingPlayerDCCondition() ? InAppProduct.PRODUCT_HALF_3 : InAppProduct.PRODUCT_3 );
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_OVERHEAD_MASTER: // 오버헤드킥의 달인
					return ( IsBuyingPlayerDCCondition() ? InAppProduct.PRODUCT_HALF_4 : InAppProduct.PRODUCT_4 );
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_GRIMBOY: // 그림보이
					return ( IsBuyingPlayerDCCondition() ? InAppProduct.PRODUCT_HALF_2 : InAppProduct.PRODUCT_2 );
				default:
					return InAppProduct.Invalid;
			}
		}
		
		// 테이블 키값으로 인-앱 인벤토리 키값으로 변환. 구글 서버와 상점 인-앱 DB 키값이 다름.
		public static int ConvertInAppProductEnumToTableKeyForm( InAppProduct inapp_product_id )
		{
		    switch (inapp_product_id)
		    {
		        case InAppProduct.PRODUCT_1:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_BREATH_STEALER; // 숨스틸러
		        case InAppProduct.PRODUCT_HALF_1:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_BREATH_STEALER; // 숨스틸러
		        case InAppProduct.PRODUCT_2:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_GRIMBOY; // 그림보이
		        case InAppProduct.PRODUCT_HALF_2:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_GRIMBOY; // 그림보이
		        case InAppProduct.PRODUCT_3:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_TERROR; // 테러
		        case InAppProduct.PRODUCT_HALF_3:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_TERROR; // 테러
		        case InAppProduct.PRODUCT_4:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_OVERHEAD_MASTER; // 오버헤드킥의 달인
		        case InAppProduct.PRODUCT_HALF_4:
		            return (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_OVERHEAD_MASTER; // 오버헤드킥의 달인
		        case InAppProduct.CONSUME_PRODUCT_1:
		            return 1476; // 코인 1
		        case InAppProduct.CONSUME_PRODUCT_2:
		            return 1477; // 코인 2
		        case InAppProduct.CONSUME_PRODUCT_3:
		            return 1478; // 코인 3
		        case InAppProduct.CONSUME_PRODUCT_4:
		            return 1479; // 코인 4
		        case InAppProduct.CONSUME_PRODUCT_5:
		            return 1480; // 코인 5
		        case InAppProduct.CONSUME_PRODUCT_6:
		            return 1481; // 코인 6
		        case InAppProduct.CONSUME_PRODUCT_7:
		            return 2231; // 코인 7
		        case InAppProduct.GOLD_PACKAGE_A:
		            return 2671;
		        case InAppProduct.GOLD_PACKAGE_B:
		            return 2672;
		        case InAppProduct.GOLD_PACKAGE_C:
		            return 2673;
		        case InAppProduct.GOLD_PACKAGE_D:
		            return 2674;
		        default:
		            return 0;
		    }
		}
		
		public static InAppProduct GetInAppProductEnumForBuyingCoin( int google_purchase_id )
		{
			switch( google_purchase_id )
			{
				case 1476:
					return InAppProduct.CONSUME_PRODUCT_1;
				case 1477:
					return InAppProduct.CONSUME_PRODUCT_2;
				case 1478:
					return InAppProduct.CONSUME_PRODUCT_3;
				case 1479:
					return InAppProduct.CONSUME_PRODUCT_4;
				case 1480:
					return InAppProduct.CONSUME_PRODUCT_5;
				case 1481:
					return InAppProduct.CONSUME_PRODUCT_6;
				case 2231:
					return InAppProduct.CONSUME_PRODUCT_7;
				default:
					return InAppProduct.Invalid;
			}
		}
		
		public static InAppProduct GetInAppProductEnumForBuyingPackage( int package_id )
		{
			switch( package_id )
			{
				case 2671:
					return InAppProduct.GOLD_PACKAGE_A;
				case 2672:
					return InAppProduct.GOLD_PACKAGE_B;
				case 2673:
					return InAppProduct.GOLD_PACKAGE_C;
				case 2674:
					return InAppProduct.GOLD_PACKAGE_D;
				default:
					return InAppProduct.Invalid;
			}
		}
		
		// ads
        public static void PrepareAdsAll()
        {
        	PrepareAdsForLobby();
        	PrepareAdsForTeamDoctor();
        	PrepareAdsForNexStge();
    	}
    	
    	public static void PrepareAdsForTeamDoctor()
        {
        	AdsAgent.instance.RegisterPlacement( AdsPlace.OnLeaseTeamDoctor, delegate( AdsReturn ret_code ) {} );
		}
		
		public static void PrepareAdsForLobby()
		{
			AdsAgent.instance.RegisterPlacement( AdsPlace.OnFreeCoin, delegate( AdsReturn ret_code ) {} );
		}
		
		public static void PrepareAdsForNexStge()
		{
			if( HavePaidInCash() )
			{
				return;
			}
			
			AdsAgent.instance.RegisterPlacement( AdsPlace.OnNextStage, delegate( AdsReturn ret_code ) {} );
		}
		
		public static bool IsSignInCancealed()
		{
			return GooglePlayAgent.IsConnectedToGooglePlay();
		}
		
		public static void CheckSaveDataTimeIntervalAndAskUpdateSaveData( GP_SnapshotMeta meta )
		{
			if( !HaveRejectedToLoadFromBackupData() )
			if( IsEnoughTimeToAskLoadSaveData( meta.TotalPlayedTime ) )
			{
				GlobalUIAgent.instance.OpenMenu( MenuType.Menu_LoadAutoSaveData, MenuStyle.Floating );
				
				Messenger<GP_SnapshotMeta>.Broadcast( "called_ask_loading_save_file", meta );
			}
		}
		
		private static bool IsEnoughTimeToAskLoadSaveData( long played_time_in_save_data )
		{
			long played_time_diff = played_time_in_save_data - UserDataManager.instance.account_data.time_app_playing;
			return ( played_time_diff > GameDefine.PLAYTIME_DIFFERENCE_TO_ASK_LOAD_SAVE_DATA );
		}
		
		public static System.TimeSpan ConvertSecondsToDateTime( long time_in_milliseconds )
		{
			return System.TimeSpan.FromMilliseconds( (double)time_in_milliseconds );
		}
		
		public static System.DateTime ConvertLongToDateTime( long milliseconds )
		{
			System.DateTime date_time = new System.DateTime( 1970, 1, 1, 0, 0, 0, 0 ).ToLocalTime();
			return date_time.Add( System.TimeSpan.FromMilliseconds( (double)milliseconds ) );
		}
		
		public static void CheckInitializationForUserData()
		{
			SetTeamDataToUserInfo();
			CheckInitializationConsumableItemDictionary();
			CheckInitializationConsumableItemStorageDictionary();
			CheckInitializationAchieveStateDictionary();
			CheckInitializationAchieveIncrementDictionary();
			CheckInitializationMissionData();
		}
		
		// unlock
		
		public static bool IsAbleToUnlockPlayer( int player_id )
		{
			switch( player_id )
			{
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_REBELLA:
					return IsAbleToUnlockPlayerRebella();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_HAZAL:
					return IsAbleToUnlockPlayerHazal();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_TURE:
					return IsAbleToUnlockPlayerTure();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SUHOREZ:
					return IsAbleToUnlockPlayerSuhorez();
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_ZILERTAN:
					return IsAbleToUnlockPlayerZilertan();
				default:
					if( IsThisPlayerEventPlayer( player_id ) )
					{
						if( IsThisPlayerPossessed( player_id ) )
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					return true;
			}
		}
		
		private static bool IsAbleToUnlockPlayerRebella()
		{
			return IsGoalCountOverUnlockCondition( GameDefine.UNLOCKCONDITION_RIBELLA_GOAL_COUNT );
		}
		
		private static bool IsAbleToUnlockPlayerHazal()
		{
			return IsLeagueUnlocked( ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableLeague.LEAGUE_002 );
		}
		
		private static bool IsAbleToUnlockPlayerTure()
		{
			return IsGoalCountOverUnlockCondition( GameDefine.UNLOCKCONDITION_TURE_GOAL_COUNT );
		}
		
		private static bool IsAbleToUnlockPlayerSuhorez()
		{
			return Is3StarClearStageOverUnlockCondition();
		}
		
		private static bool IsAbleToUnlockPlayerZilertan()
		{
			return IsLeagueUnlocked( ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableLeague.LEAGUE_004 );
		}

		public static bool IsThisPlayerEventPlayer( int player_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player = GetTablePlayer( player_id );
			return IsThisPlayerEventPlayer( table_player );
		}
		
		public static bool IsThisPlayerEventPlayer( ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player )
		{
			if( table_player == null )
			{
				return false;
			}
			
			return table_player.is_event > 0;
		}
		
		private static bool IsLeagueUnlocked( ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableLeague league_id )
		{
			List<LeagueData>			list_league_data = UserDataManager.instance.league_data_list;
			for( int i = 0, count = list_league_data.Count ; i < count ; ++i )
			{
				if( list_league_data[i].league_id == league_id )
				{
					return true;
				}
			}
			return false;
		}
		
		private static bool IsGoalCountOverUnlockCondition( int goal_limit )
		{
			return ( UserDataManager.instance.achieve_component_record.total_goal_count >= goal_limit );
		}
		
		private static bool Is3StarClearStageOverUnlockCondition()
		{
			List<StageData>			list_stage_data = UserDataManager.instance.stage_data_list;
			
			int count_3_star_clear = 0;
			for( int i = 0, count = list_stage_data.Count ; i < count ; ++i )
			{
				if( list_stage_data[i] != null
					&& list_stage_data[i].clear_rank >= 3 )
				{
					++count_3_star_clear;
				}
			}
			
			return( count_3_star_clear >= GameDefine.UNLOCKCONDITION_SUHOREZ_CLEAR_3STAR_COUNT );
		}
		
		public static bool IsAbleToShowAdsOnUnityAd()
		{
			return ( GlobalUIAgent.instance.last_time_show_ads.AddMinutes( 5 ) < System.DateTime.Now );
		}

		// setting
		public static bool IsBGMOn()
		{
			return UserDataManager.instance.user_game_setting._bgm_on;
		}
		
		public static bool IsEffectSoundOn()
		{
			if( UserDataManager.instance == null )
			{
				return false;
			}
			return UserDataManager.instance.user_game_setting._effect_sound_on;
		}
		
		public static bool IsVibrationOn()
		{
			return UserDataManager.instance.user_game_setting._vibration_on;
		}
		
		public static bool IsAlarmOn()
		{
			return UserDataManager.instance.user_game_setting._alarm_on;
		}

		// message
		public static bool IsRewardInMessageData( MessageData msg_data )
		{
			return( IsCoinRewardInMessageData( msg_data )
				|| IsEnergyInMessageData( msg_data )
				|| IsEnergyCustomItemInMessageData( msg_data )
				|| IsAttachmentItemInMessageData( msg_data )
				|| IsAttachmentCharacterInMessageData( msg_data )
				|| IsAttachmentTeamDoctorFreeUseTicketInMessageData( msg_data ) );
		}
		
		public static bool IsCoinRewardInMessageData( MessageData msg_data )
		{
			return ( msg_data.coin_reward > 0 );
		}
		
		public static bool IsEnergyInMessageData( MessageData msg_data )
		{
			return ( msg_data.energy > 0 );
		}
		
		public static bool IsEnergyCustomItemInMessageData( MessageData msg_data )
		{
			return ( msg_data.energy_custom_item > 0 );
		}
		
		public static bool IsAttachmentItemInMessageData( MessageData msg_data )
		{
			return ( msg_data.attachment_item_count > 0 );
		}
		
		public static bool IsAttachmentCharacterInMessageData( MessageData msg_data )
		{
			return ( msg_data.attachment_char_id != 0 );
		}
		
		public static bool IsAttachmentTeamDoctorFreeUseTicketInMessageData( MessageData msg_data )
		{
			return ( msg_data.team_doctor_free_use_ticket > 0 );
		}
		
		// custom mission

		public static bool IsPlayerRestriction( ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission table_custom_mission )
		{
			return ( table_custom_mission.player_id != 0 );
		}

		public static bool IsRestrictionForSubPlayer( ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission table_custom_mission )
		{
			if( table_custom_mission.restrict_0 == "no_2nd_player" )
			{
				return true;
			}
			else if( table_custom_mission.restrict_1 == "no_2nd_player" )
			{
				return true;
			}
			else if( table_custom_mission.restrict_2 == "no_2nd_player" )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		// player

		public static void SetPlayerUnlockStateOnGameStart()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> list_player_table = GetListPlayerHavingUnlockCondition();
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer, bool> player_unlock_state_dic = UserDataManager.instance.player_unlock_state_dic;
			for( int i = 0, count = list_player_table.Count ; i < count ; ++i )
			{
				ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer player_key = (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer)list_player_table[i].player_id;
				
				if( player_unlock_state_dic.ContainsKey( player_key ) )
				{
					player_unlock_state_dic[ player_key ] = IsAbleToUnlockPlayer( (int)player_key );
				}
				else
				{
					player_unlock_state_dic.Add( player_key, IsAbleToUnlockPlayer( (int)player_key ) );
				}
			}
		}
		
		private static List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> GetListPlayerHavingUnlockCondition()
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> origin = ResourceFactory.instance.TableManager.TablePlayer.Values;
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer> list_player = new List<ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer>();
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				if( origin[i].unlock_text_id == 0 )
				{
					continue;
				}
				
				list_player.Add( origin[i] );
			}
			return list_player;
		}
		
		public static bool IsNewPlayerUnlocked( out List<int> list_player_unlocked )
		{
			bool new_player_unlocked = false;
			List<int> new_unlocked_player_id = new List<int>();
			
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer, bool> player_unlock_state_dic = UserDataManager.instance.player_unlock_state_dic;
			foreach( KeyValuePair<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer, bool> item in player_unlock_state_dic )
			{
				if( IsAbleToUnlockPlayer( (int)item.Key ) && !item.Value )
				{
					new_unlocked_player_id.Add( (int)item.Key );
					new_player_unlocked = true;
				}
			}

			list_player_unlocked = new_unlocked_player_id;
			return new_player_unlocked;
		}
		
		public static bool IsConditionRelaseFreeLeaseForBuyingPlayer( ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player )
		{
			if( GlobalUIAgent.instance.on_asking_lease_player_buying )
			{
				return false;
			}
			
			if( table_player.player_id != GlobalUIAgent.instance.free_lease_player ) // kavini
			{
				return false;
			}
			
			return true;
		}
		
		// item
		public static bool IsThisItemLockedOnThisStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item, ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			if( table_item == null )
			{
				return false;
			}

			switch( table_item.item_id )
			{
				case (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem.CHANGE_PLAYER: // 1인 체제에서는 락걸어야 됨
					return IsThisGameSoloPlay();
				case 1436: // health boost
					return IsThisStageMissionNoDamageClearMission( table_stage );
				case 1440: // additonal offense
					return IsThisStageMissionNotUsingAttackMission( table_stage );
				case 1441: // deadly power
					return IsThisStageMissionNotUsingUltraShootMission( table_stage );
			}
			
			return false;
		}
		
		public static bool IsThisItemMustHaveForTutorial( ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item, ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			return IsThisItemMustHaveForTutorial( table_item.item_id, table_stage.stage_id );
		}
		
		public static bool IsThisItemMustHaveForTutorial( int item_id, int stage_id )
		{
			if( stage_id != (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableStage.STAGE_02 )
			{
				return false;
			}
			
			return( item_id == (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem.RUSH_STARTUP || item_id == 1441 );
		}
		
		private static bool IsThisStageMissionNoDamageClearMission( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			if( IsThisStageNormalStage( table_stage ) )
			{
				return false; // not mission stage
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission	custom_mission_table = GetTableCustomMission( table_stage.custom_mission_id );
			if( custom_mission_table == null )
			{
				return false;
			}
			
			return ( custom_mission_table.fail_condition == "get_damage" );
		}
		
		private static bool IsThisStageMissionNotUsingAttackMission( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{			
			return IsThisStageMissionBlockByKeyword( table_stage, "no_attack" );
		}
		
		private static bool IsThisStageMissionNotUsingUltraShootMission( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{			
			return IsThisStageMissionBlockByKeyword( table_stage, "no_ultrashoot" );
		}
		
		private static bool IsThisStageMissionBlockByKeyword( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, string key_word )
		{
			if( IsThisStageNormalStage( table_stage ) )
			{
				return false; // not mission stage
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableCustommission ccustom_mission_table = GetTableCustomMission( table_stage.custom_mission_id );
			if( ccustom_mission_table == null )
			{
				return false;
			}
			
			if( ccustom_mission_table.restrict_0 == key_word )
			{
				return true;
			}
			if( ccustom_mission_table.restrict_1 == key_word )
			{
				return true;
			}
			if( ccustom_mission_table.restrict_2 == key_word )
			{
				return true;
			}
			return false;
		}
		
		public static void AdjstDoctorTextureSizeAtTeamDoctorComponent( UITexture ui_texture, int doctor_id )
		{
			float uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height;
			switch( doctor_id )
			{
				case 1430:
					uv_rect_x = 0.09f; uv_rect_y = 0.01f; uv_rect_width = 0.74f; uv_rect_height = 0.98f;
					break;
				case 1431:
					uv_rect_x = 0.14f; uv_rect_y = 0.0f; uv_rect_width = 0.68f; uv_rect_height = 1.0f;
					break;
				case 1432:
					uv_rect_x = 0.15f; uv_rect_y = 0.0f; uv_rect_width = 0.78f; uv_rect_height = 1.0f;
					break;
				case 1433:
					uv_rect_x = 0.15f; uv_rect_y = 0.01f; uv_rect_width = 0.78f; uv_rect_height = 0.98f; 
					break;
				default:
					uv_rect_x = 0.0f; uv_rect_y = 0.0f; uv_rect_width = 1.0f; uv_rect_height = 1.0f;
					break;
			}
			
			ui_texture.uvRect = new Rect( uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height );
		}
		
		public static void AdjstDoctorTextureSizeAtLobby( UITexture ui_texture, int doctor_id )
		{
			float uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height;
			switch( doctor_id )
			{
				case 1430:
					uv_rect_x = 0.22f; uv_rect_y = 0.66f; uv_rect_width = 0.45f; uv_rect_height = 0.32f;
					break;
				case 1431:
					uv_rect_x = 0.24f; uv_rect_y = 0.64f; uv_rect_width = 0.42f; uv_rect_height = 0.33f;
					break;
				case 1432:
					uv_rect_x = 0.36f; uv_rect_y = 0.66f; uv_rect_width = 0.48f; uv_rect_height = 0.33f;
					break;
				case 1433:
					uv_rect_x = 0.34f; uv_rect_y = 0.62f; uv_rect_width = 0.48f; uv_rect_height = 0.32f;
					break;
				default:
					uv_rect_x = 0.0f; uv_rect_y = 0.0f; uv_rect_width = 1.0f; uv_rect_height = 1.0f;
					break;
			}
			
			ui_texture.uvRect = new Rect( uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height );
		}
		
		public static void AdjstDoctorTextureSizeAtAskingBuying( UITexture ui_texture, int doctor_id )
		{
			float uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height;
			switch( doctor_id )
			{
				case 1430:
					uv_rect_x = 0.2f; uv_rect_y = 0.59f; uv_rect_width = 0.54f; uv_rect_height = 0.41f;
					break;
				case 1431:
					uv_rect_x = 0.24f; uv_rect_y = 0.58f; uv_rect_width = 0.5f; uv_rect_height = 0.42f;
					break;
				case 1432:
					uv_rect_x = 0.3f; uv_rect_y = 0.58f; uv_rect_width = 0.58f; uv_rect_height = 0.42f;
					break;
				case 1433:
					uv_rect_x = 0.26f; uv_rect_y = 0.58f; uv_rect_width = 0.57f; uv_rect_height = 0.4f;
					break;
				default:
					uv_rect_x = 0.0f; uv_rect_y = 0.0f; uv_rect_width = 1.0f; uv_rect_height = 1.0f;
					break;
			}
			
			ui_texture.uvRect = new Rect( uv_rect_x, uv_rect_y, uv_rect_width, uv_rect_height );
		}

		// for message
		public static MessageData GetMessageDataFromPush( string message, Dictionary<string, object> additionalData )
		{
			MessageData msg_data = null;
			
			if( additionalData.ContainsKey( "health_boost" ) )
			{
				msg_data = GetMessageData( message, "health_boost", int.Parse( (string)additionalData["health_boost"] ) );
			}
			else if( additionalData.ContainsKey( "evasion_boost" ) )
			{
				msg_data = GetMessageData( message, "evasion_boost", int.Parse( (string)additionalData["evasion_boost"] ) );
			}
			else if( additionalData.ContainsKey( "additional_offense" ) )
			{
				msg_data = GetMessageData( message, "additional_offense", int.Parse( (string)additionalData["additional_offense"] ) );
			}
			else if( additionalData.ContainsKey( "powerful_breakthrough" ) )
			{
				msg_data = GetMessageData( message, "powerful_breakthrough", int.Parse( (string)additionalData["powerful_breakthrough"] ) );
			}
			else if( additionalData.ContainsKey( "sudden_player_change" ) )
			{
				msg_data = GetMessageData( message, "sudden_player_change", int.Parse( (string)additionalData["sudden_player_change"] ) );
			}
			else if( additionalData.ContainsKey( "coin" ) )
			{
				msg_data = GetMessageData( message, "coin", int.Parse( (string)additionalData["coin"] ) );
			}
			else if( additionalData.ContainsKey( "ap" ) )
			{
				msg_data = GetMessageData( message, "ap", int.Parse( (string)additionalData["ap"] ) );
			}
			else if( additionalData.ContainsKey( "ticket" ) )
			{
				msg_data = GetMessageData( message, "ticket", int.Parse( (string)additionalData["ticket"] ) );
			}
			
			return msg_data;
		}
		
		public static MessageData GetMessageDataFromPromotionEvent( string key, int item_count )
		{
			MessageData msg_data = new MessageData()
			{
				version = GetUserDataVersion(),
				sender_name = LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2449 ), // 축구
				subject = LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2448 ), // 프로모션:
				context = LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2448 ), // 프로모션:
				received_time = System.DateTime.Now, 
				expired_time = System.DateTime.Now.AddDays( 30 ),
				message_id = UserDataManager.instance.GenerateMailUid()
			};
			
			switch( key )
			{
				case "@GOLD": // 코인
					msg_data.subject = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2282 ) ); // 프로모션 보상 + 코인
					msg_data.context = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2282 ) ); // 프로모션 보상 + 코인
					msg_data.coin_reward = item_count;
					break;
				case "@ENERGY":
					msg_data.subject = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2656 ) ); // 프로모션 보상 + AP
					msg_data.context = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2656 ) ); // 프로모션 보상 + AP
					msg_data.energy = item_count;
					break;
				case "@FREETEAMDOC": // 의사
					msg_data.subject = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2686 ) ); // 프로모션 보상 + 팀주치의 무료사용권
					msg_data.context = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2686 ) ); // 프로모션 보상 + 팀주치의 무료사용권
					msg_data.team_doctor_free_use_ticket = 1;
					break;
				default: // 선수, 아이템
					try
		            {
		                int key_int = (int)System.Enum.Parse( typeof( SoccerKingLeague.Common.KeyTableEnum ), key );
		                ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player = GetTablePlayer( key_int );
		                if( table_player != null )
		                {
		                	if( IsThisPlayerPossessed( key_int ) )
				            {
				              	return null;
				            }
		                	
							msg_data.subject = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2657 ) ); // 프로모션 보상 + 주력 선수 포상
							msg_data.context = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2657 ) ); // 프로모션 보상 + 주력 선수 포상
							msg_data.attachment_char_id = key_int;
		                }
		                else
		                {
							msg_data.subject = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2658 ) ); // 프로모션 보상 + 특수기술 포상
							msg_data.context = string.Format( "{0} - {1}", LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2666 ), LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2658 ) ); // 프로모션 보상 + 특수기술 포상
							msg_data.attachment_item_id = key_int;
							msg_data.attachment_item_count = item_count;
		                }
		            }
		            catch( System.Exception )
		            {
		            }
					break;
			}
			
			return msg_data;
		}
		
		public static MessageData GetMessageData( string title, string message, string item_name, int item_count )
		{
			MessageData msg_data = GetMessageData( message, item_name, item_count );
			msg_data.subject = title;
			return msg_data;
		}
		
		public static MessageData GetMessageData( string message, string item_name, int item_count )
		{
			MessageData msg_data = null;
			
			msg_data = new MessageData()
			{
				version = GetUserDataVersion(),
				sender_name = LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2449 ), // 축구
				subject = LocalizeAgent.Inst.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2448 ), // 프로모션:
				context = message,
				received_time = System.DateTime.Now, 
				expired_time = System.DateTime.Now.AddDays( 30 ),
				message_id = UserDataManager.instance.GenerateMailUid()
			};
			
			if( item_name.Equals( "sudden_player_change" ) )
			{
				msg_data.attachment_item_id = 1435;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "health_boost" ) )
			{
				msg_data.attachment_item_id = 1436;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "shooting_power_boost" ) )
			{
				msg_data.attachment_item_id = 1437;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "powerful_breakthrough" ) )
			{
				msg_data.attachment_item_id = 1438;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "evasion_boost" ) )
			{
				msg_data.attachment_item_id = 1439;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "additional_offense" ) )
			{
				msg_data.attachment_item_id = 1440;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "deadly_power" ) )
			{
				msg_data.attachment_item_id = 1441;
				msg_data.attachment_item_count = item_count;
			}
			else if( item_name.Equals( "coin" ) )
			{
				msg_data.coin_reward = item_count;
			}
			else if( item_name.Equals( "ap" ) )
			{
				msg_data.energy = item_count; // ball
			}
			else if( item_name.Equals( "ticket" ) )
			{
				msg_data.energy_custom_item = item_count; // ticket
			}
			else if( item_name.Equals( "player_kavini" ) )
			{
				msg_data.attachment_char_id = (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_KAVINI_EVENT; // player kavini
			}
			
			return msg_data;
		}
		
		public static string GetItemStringByType( ZaltaRix.SoccerKingLeague.Common.KeyTableEnum item_type )
		{
			if( (int)item_type == (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem.CHANGE_PLAYER )
			{
				return "sudden_player_change";
			}
			if( (int)item_type == 1436 )
			{
				return "health_boost";
			}
			if( (int)item_type == 1437 )
			{
				return "shooting_power_boost";
			}
			if( (int)item_type == 1438 )
			{
				return "powerful_breakthrough";
			}
			if( (int)item_type == 1439 )
			{
				return "evasion_boost";
			}
			if( (int)item_type == 1440 )
			{
				return "additional_offense";
			}
			if( (int)item_type == 1441 )
			{
				return "deadly_power";
			}
			
			return string.Empty;
		}
		
		// stage_fever on result
		public static void GetLeagueAndStageIndex( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, out int league_index, out int stage_index )
		{
			if( IsThisStageNormalStage( table_stage ) )
			{
				ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague table_league = GetTableLeague( table_stage.league_id ); // league info table
				league_index = table_league.sort_index;
				stage_index = table_stage.sort_index % 100;
			}
			else
			{
				league_index = 0;
				stage_index = table_stage.sort_index;
			}
		}

		public static string GetBackgroundSpriteNameForShopPackage( int package_id )
		{
			switch( package_id )
			{
				case 2671:
					return "set_bg_b";
				case 2672:
					return "set_bg_o";
				case 2673:
					return "set_bg_r";
				case 2674:
					return "set_bg_g";
				default:
					return "set_bg_b";
			}
		}
		
		public static List<PromotionType> GetPromotionOnGoing( System.DateTime current_time, SystemLanguage system_language = SystemLanguage.English )
		{
			List<PromotionType> list_promotion = new List<PromotionType>();
			
			if( IsPeriodOfMediaWebPromotion_1( current_time ) )
			{
				if( IsTargetCountryOfMediaWebPromotion_1( system_language ) )
				{
					list_promotion.Add( PromotionType.MediaWeb_1 );
				}
			}
			
			return list_promotion;
		}
		
		private static bool IsPeriodOfMediaWebPromotion_1( System.DateTime current_time )
		{
			System.DateTime start_time = new System.DateTime( 2015, 10, 14 );
			System.DateTime end_time = new System.DateTime( 2015, 11, 3 );
			
			return ( current_time <= end_time && current_time >= start_time );
		}
		
		private static bool IsTargetCountryOfMediaWebPromotion_1( SystemLanguage system_language )
		{
			return system_language == SystemLanguage.Korean;
		}
		
		public static void ReservePopupWhenGameStart()
		{
			CheckPromotionAndReservePopup();
			CheckFirstSaleDCAndReservePopup();
		}
		
		public static void CheckFirstSaleDCAndReservePopup()
		{
			if( IsTimeToShowFirstSaleDcPopup() )
			{
				PopupManager.instance.ReservePopup( ShowFirstSalePopup );
			}
		}
		
		public static void CheckPromotionAndReservePopup()
		{
			List<PromotionType> list_promotion = GetPromotionOnGoing( System.DateTime.Now, LocalizeAgent.instance._current_language_type );
			for( int i = 0, count = list_promotion.Count ; i < count ; ++i )
			{
				ReservePromotionPopup( list_promotion[i] );
			}
		}
		
		private static void ReservePromotionPopup( PromotionType promotion )
		{
			switch( promotion )
			{
				case PromotionType.MediaWeb_1:
					PopupManager.instance.ReservePopup( ShowPopupForPromotionMediaWeb_1 );
					break;
				default:
					break;
			}
		}
		
		private static void ShowPopupForPromotionMediaWeb_1()
		{
			GlobalUIAgent.instance.OpenMenu( MenuType.Menu_EventPromotionPopup, MenuStyle.Floating );
		}
		
		public static void ShowFirstSalePopup()
		{
			GlobalUIAgent.instance.OpenMenu( MenuType.Menu_FirstSalePopup, MenuStyle.Floating );
			UserDataManager.instance.OnShowFirstSalePopup();
		}
		
		// record game result to user data
		public static GameRecord GetGameRecordFromUserInfo()
		{
			GameRecord game_record = new GameRecord();
			UserInfo user_info = UserInfoObj.Inst.userInfo;
			
			game_record.winning_point = user_info.winning_point;
			game_record.clear_time = user_info.clear_time;
			game_record.goal_count = user_info.goal_count;
			game_record.no_goal_count = user_info.no_goal_count;
			game_record.attack_count = user_info.attack_count;
			game_record.pass_count = user_info.pass_count;
			game_record.get_star_1_count = user_info.get_star_1_count;
			game_record.get_star_2_count = user_info.get_star_2_count;
			game_record.get_star_3_count = user_info.get_star_3_count;
			game_record.get_coin_count = user_info.get_coin_count;
			game_record.damaged_count = user_info.damaged_count;
			game_record.pilsal_shoot_count = user_info.pilsal_shoot_count;
			game_record.goal_point = user_info.goal_point;
			game_record.no_damage_dribble_max_time = user_info.no_damage_dribble_max_time;			
			game_record.finished_with_1hp = user_info.finished_with_1hp;
			game_record.finished_by_ultrashoot = user_info.finished_by_ultrashoot;
			game_record.finished_not_using_ultrashoot = user_info.finished_not_using_ultrashoot;
			game_record.is_clear_game = user_info.is_clear_game;
			
			return game_record;
		}
		
		public static bool IsGameClear( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record, bool on_mission_mode = false )
		{
			return game_record.is_clear_game;
		}
		
		// game rank
		public static int GetRankForStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record )
		{
			if( IsGameClear( table_stage, game_record ) == false )
			{
				return 0; // defeated
			}
			
			int rank = 1; // cleared
			
			if( IsNoMissClear( game_record ) )
			{
				++rank; // cleared and no miss clear
			}
			
			if( IsShootPerfect( game_record ) )
			{
				++rank; // cleared and shoot perfect
			}
			
			return rank;
		}

		public static bool IsNew3StarClear( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record )
		{
			int new_rank = GetRankForStage( table_stage, game_record );
			if( new_rank != 3 )
			{
				return false;
			}
			
			StageData stage_data = GetStageData( table_stage.stage_id );
			if( stage_data == null
				|| stage_data.clear_rank != 3 )
			{
				return true;
			}
			
			return false;
		}
		
		public static int GetTotalStage3StarClearCount()
		{
			int total_stage_3_star_clear = 0;
			
			List<StageData> list_stage_data = UserDataManager.instance.stage_data_list;
			for( int i = 0, count = list_stage_data.Count ; i < count ; ++i )
			{
				if( list_stage_data[i].clear_rank == 3 )
				{
					++total_stage_3_star_clear;
				}
			}
			
			return total_stage_3_star_clear;
		}
		
		public static int GetTimeRemainedFromClearTime( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, int clear_time )
		{
			return ( table_stage.stage_time - clear_time );
		}
		
		public static bool IsNoMissClear( GameRecord game_record )
		{
			return ( game_record.damaged_count == 0 );
		}
		
		public static bool IsShootPerfect( GameRecord game_record )
		{
			return ( game_record.no_goal_count == 0 );
		}
		
		public static int GetTotalPointForStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record )
		{
			int total_point = game_record.winning_point;
			
			if( IsGameClear( table_stage, game_record ) == false )
			{
				return total_point;
			}
			
			int time_point = GetTimeRemainedFromClearTime( table_stage, game_record.clear_time ) * Constant_Design.BONUS_SCORE_TIME;
			int no_miss_point = ( IsNoMissClear( game_record ) ) ? Constant_Design.BONUS_SCORE_NOMISS : 0;
			int shoot_perfect_point = ( IsShootPerfect( game_record ) ) ? Constant_Design.BONUS_SCORE_PERFECTSHOOT : 0;
			
			total_point = total_point + time_point + no_miss_point + shoot_perfect_point;
			return total_point;
		}
		
		public static int GetTotalPointForCustomMissionStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record )
		{
			int total_point = game_record.winning_point;
			
			if( IsGameClear( table_stage, game_record ) == false )
			{
				return total_point;
			}
			
			int shoot_perfect_point = ( IsShootPerfect( game_record ) ) ? Constant_Design.BONUS_SCORE_PERFECTSHOOT : 0;
			
			total_point = total_point + shoot_perfect_point + GameDefine.CLEARBONUS_CUSTOMMISSIONSTAGE;
			return total_point;
		}
		
		public static string GetGameResultTimeBonusText( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record )
		{
			int time_remained = GetTimeRemainedFromClearTime( table_stage, game_record.clear_time );
			int time_remained_min = time_remained / 60;
			int time_remained_sec = time_remained - time_remained_min * 60;
			int time_bonus_point = time_remained * Constant_Design.BONUS_SCORE_TIME;
			return string.Format( "+{0:n0} [ffff00] ({1}:{2:d2})", time_bonus_point, time_remained_min, time_remained_sec );
		}

		public static void RecordStageDataToUserData( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record, bool on_mission_mode = false )
		{
			StageData new_stage_data = new StageData();

			StageData saved_stage_data = GetStageData( GlobalUIAgent.instance.selected_stage_id );
			int point_of_new_game_record = on_mission_mode ? GetTotalPointForCustomMissionStage( table_stage, game_record ) : GetTotalPointForStage( table_stage, game_record );
			if( saved_stage_data != null )
			{
				new_stage_data.version = GetUserDataVersion();
				new_stage_data.stage_id = saved_stage_data.stage_id;
				
				new_stage_data.clear_rank = on_mission_mode ? 1 : Mathf.Max( GetRankForStage( table_stage, game_record ), saved_stage_data.clear_rank );
				new_stage_data.max_point = Mathf.Max( point_of_new_game_record, saved_stage_data.max_point );
				new_stage_data.play_count = ( saved_stage_data.play_count + 1 );
				new_stage_data.win_count = ( IsGameClear( table_stage, game_record, on_mission_mode ) ) ? saved_stage_data.win_count + 1 : saved_stage_data.win_count;
			}
			else
			{
				new_stage_data.version = GetUserDataVersion();
				new_stage_data.stage_id = (SoccerKingLeague.Common.KeyEnum_TableStage)GlobalUIAgent.instance.selected_stage_id;
				
				new_stage_data.clear_rank = on_mission_mode ? 1 : GetRankForStage( table_stage, game_record );
				new_stage_data.max_point = point_of_new_game_record;
				new_stage_data.play_count = 1;
				new_stage_data.win_count = ( IsGameClear( table_stage, game_record, on_mission_mode ) ) ? 1 : 0;
			}
			
			UserDataManager.instance.ChangeStageDataContext( new_stage_data );
		}
		
		public static void RecordNewCustomStageDataToUserData( int stage_id )
		{
			if( stage_id == 0 )
			{
				return;
			}
			
			StageData new_stage_data = new StageData();
			new_stage_data.version = GetUserDataVersion();
			new_stage_data.stage_id = (SoccerKingLeague.Common.KeyEnum_TableStage)stage_id;
				
			new_stage_data.clear_rank = 0;
			new_stage_data.max_point = 0;
			new_stage_data.play_count = 0;
			new_stage_data.win_count = 0;
			
			UserDataManager.instance.AddNewStageData( new_stage_data );			
		}

		public static void RecordLeagueDataToUserData()
		{
			LeagueData new_league_data = new LeagueData();
			
			int selected_league_id = GlobalUIAgent.instance.selected_league_id;
			new_league_data.version = GetUserDataVersion();
			new_league_data.league_id = (SoccerKingLeague.Common.KeyEnum_TableLeague)selected_league_id;
			new_league_data.total_score = GetLeagueTotalScore( selected_league_id );
			new_league_data.is_cleared = AllStageClearedInLeague( selected_league_id );

			UserDataManager.instance.ChangeLeagueDataContext( new_league_data );
		}
		
		public static void UpdateMaxPlayableLeagueAndStage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record, bool win_game, out bool new_league_opened )
		{
			new_league_opened = false;
			if( !win_game )
			{
				return;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage current_playable_stage = GetTableStage( GlobalUIAgent.instance.playable_max_stage_id ); // for actionstart
			if( current_playable_stage.sort_index > table_stage.sort_index )
			{
				return;
			}
			
			if( table_stage.stage_id == table_stage.next_stage_id )
			{
				return;
			}
			
			int league_index;
			int stage_index;
			GetLeagueAndStageIndex( current_playable_stage, out league_index, out stage_index );
			GoogleAnalytics.ActionStageOpen( league_index, stage_index ); // for actionstart
			
			GlobalUIAgent.instance.OnDemandActionToMoveNextStage(); // for actionstart
			
			GlobalUIAgent.instance.SetStartingPointStageId( table_stage.stage_id );
			GlobalUIAgent.instance.SetPlayableMaxStageId( table_stage.next_stage_id );
			
			StageData stage_data = new StageData();
			stage_data.version = GetUserDataVersion();
			stage_data.stage_id = (SoccerKingLeague.Common.KeyEnum_TableStage)table_stage.next_stage_id;
			stage_data.clear_rank = 0;
			stage_data.max_point = 0;
			stage_data.play_count = 0;
			stage_data.win_count = 0;
			UserDataManager.instance.ChangeStageDataContext( stage_data ); // record next stage unlocked

			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage new_playable_stage = GetTableStage( table_stage.next_stage_id );
			if( table_stage.league_id == new_playable_stage.league_id )
			{				
				return;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague new_playable_league = GetTableLeague( new_playable_stage.league_id );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague current_playable_league = GetTableLeague( GlobalUIAgent.instance.playable_max_league_id );
			if( current_playable_league.sort_index >= new_playable_league.sort_index )
			{
				return; // if clear new stage in previous league. otherwise do the next lines.
			}
			
			new_league_opened = true;
			
			GlobalUIAgent.instance.SetPlayableMaxLeagueId( new_playable_league.league_id );		
			
			LeagueData league_data = new LeagueData();
			league_data.version = GetUserDataVersion();
			league_data.league_id = (SoccerKingLeague.Common.KeyEnum_TableLeague)new_playable_league.league_id;
			league_data.is_cleared = false;
			league_data.total_score = 0;
			UserDataManager.instance.ChangeLeagueDataContext( league_data ); // record next league unlocked
			
			UnlockManager.instance.OnOpenedNewLeague( new_playable_league.league_id );
			
			GlobalUIAgent.instance.OnEndedActionToMoveNextStage(); // for actionstart
		}
		
		public static int GetCoinFromGamePlay( ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward, GameRecord game_record )
		{
			return ( game_record.get_coin_count * table_reward.get_coin_reward );
		}
		
		public static int GetCoinRewardFromWinGame( ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward )
		{
			return table_reward.success_coin;
		}
		
		public static int GetNoDamageDribbleTimeReward( GameRecord game_record, bool win_game )
		{
			if( !win_game )
			{
				return 0;
			}
			
			int temp_reward_id = GetNoDamageRewardIdFromGameRecord( game_record );
			if( temp_reward_id == 0 )
			{
				return 0;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableNodamagereward table_no_damage_reward = GetTableNoDamageReward( temp_reward_id );
			
			return table_no_damage_reward.coin_reward;
		}

		public static void GetNoDamageDribbleTimeRewardText( GameRecord game_record, bool win_game, out string bonus_title, out string coin_reward )
		{			
			int temp_reward_id = GetNoDamageRewardIdFromGameRecord( game_record );
			if( temp_reward_id == 0 )
			{
				bonus_title = LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2650 );
				coin_reward = "-";
				return;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableNodamagereward table_no_damage_reward = GetTableNoDamageReward( temp_reward_id );
			
			bonus_title = LocalizeAgent.instance.GetTextForUIText( table_no_damage_reward.result_name );
			coin_reward = string.Format( "+{0:n0}", table_no_damage_reward.coin_reward );
		}
		
		private static int GetNoDamageRewardIdFromGameRecord( GameRecord gamerecord )
		{
			int no_damage_dribble_time = gamerecord.no_damage_dribble_max_time; //time max
			
			if( no_damage_dribble_time >= 120f )
			{
				return 2637;
			}
			else if( no_damage_dribble_time >= 100f )
			{
				return 2636;
			}
			else if( no_damage_dribble_time >= 80f )
			{
				return 2635;
			}
			else if( no_damage_dribble_time >= 60f )
			{
				return 2634;
			}
			else if( no_damage_dribble_time >= 40f )
			{
				return 2633;
			}
			else if( no_damage_dribble_time >= 20f )
			{
				return 2632;
			}
			else
			{
				return 0;
			}
		}
		
		public static int GetTotalCoinFromGame( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record, bool win_game, bool new_league_opened = false )
		{
			int total_coin_amount = 0;
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward = GetTableReward( table_stage.reward_id );
			total_coin_amount += GetCoinFromGamePlay( table_reward, game_record );
			total_coin_amount += GetNoDamageDribbleTimeReward( game_record, win_game );
			
			if( win_game )
			{
				total_coin_amount += GetCoinRewardFromWinGame( table_reward );
			}
			
			int coin_amount_before = total_coin_amount;
			if( IsCoinBuffFromTeamDoctor() )
			{
				total_coin_amount += Mathf.RoundToInt( coin_amount_before * 0.2f );
			}
			
			if( IsDebuffFromPlayingLowerLeague( table_stage ) && !new_league_opened )
			{
				total_coin_amount -= Mathf.RoundToInt( coin_amount_before * GetDebuffWeightFromPlayingLowerLeague( table_stage ) );
			}
			
			return total_coin_amount;
		}
		
		public static bool IsCoinBuffFromTeamDoctor()
		{
			if( (int)UserDataManager.instance.current_team.doctor_id == 1431 )
			{
				return true;
			}
			return false;
		}
		
		public static bool IsDebuffFromPlayingLowerLeague( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			if( !IsThisStageNormalStage( table_stage ) )
			{
				return false; // 커미셔너 리그만 해당
			}
			
			if( GlobalUIAgent.instance.playable_max_league_id == table_stage.league_id )
			{
				return false;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague current_league = GetTableLeague( table_stage.league_id );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague play_max_league = GetTableLeague( GlobalUIAgent.instance.playable_max_league_id );
			return ( play_max_league.sort_index > current_league.sort_index );
		}
		
		public static float GetDebuffWeightFromPlayingLowerLeague( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague current_league = GetTableLeague( table_stage.league_id );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague play_max_league = GetTableLeague( GlobalUIAgent.instance.playable_max_league_id );
			int sort_index_gap = play_max_league.sort_index - current_league.sort_index;
			switch( sort_index_gap )
			{
				case 1:
					return Constant_Design.COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_1;
				case 2:
					return Constant_Design.COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_2;
				case 3:
					return Constant_Design.COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_3;
				case 4:
					return Constant_Design.COIN_DECREASE_RATE_FOR_CLEAR_LEAGUE_INTERVAL_4;
				default:
					return 0.0f;
			}
		}
		
		public static int GetDebuffPercentageForDisplay( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			float weight = GetDebuffWeightFromPlayingLowerLeague( table_stage );
			return Mathf.RoundToInt( weight * 100.0f );
		}

		public static int GetTotalHonorPointInMissionMode( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, bool win_game )
		{
			if( !win_game )
			{
				return 0;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward = GetTableReward( table_stage.reward_id );
			return table_reward.success_honor_point;
		}
		
		public static int GetTotalEnergyCustomMissionInNormalLeague( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, bool win_game )
		{
			if( !win_game )
			{
				return 0;
			}
			
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableReward table_reward = GetTableReward( table_stage.reward_id );
			return table_reward.success_ticket;
		}
		
		public static void UpdateStageReward( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, GameRecord game_record, bool win_game, bool on_mission_mode, bool new_league_opened = false )
		{
			int total_coin = GetTotalCoinFromGame( table_stage, game_record, win_game, new_league_opened );
			UserDataManager.instance.AddCoin( total_coin );
			
			if( !on_mission_mode )
			{
				UserDataManager.instance.AddEnergyCustomMission( GetTotalEnergyCustomMissionInNormalLeague( table_stage, win_game ) );
				
				Messenger.Broadcast( "update_energy_custom_mission" );
			}
			else
			{
				GetRewwardForDailyMissionClear( table_stage, win_game );
			}
		}
		
		private static void GetRewwardForDailyMissionClear( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, bool win_game )
		{
			if( !win_game )
			{
				return;
			}
			
			int reward_item_id;
			int reward_item_count;
			GetRewardItemForDailyMissionClear( table_stage, out reward_item_id, out reward_item_count );
			
			if( reward_item_count > 0)
			{
				UserDataManager.instance.AddConsumableItemToStorage( reward_item_id, reward_item_count );
			}
		}
		
		// 커스텀 미션 오픈
		public static bool IsNewCustomMissionOpened( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage, bool win_game )
		{
			if( !win_game )
			{
				return false;
			}
			
			if( table_stage.next_stage_id == 0 )
			{
				return false;
			}
			
			StageData stage_data = GetStageData(  table_stage.next_stage_id );
			return ( stage_data == null );
		}

		public static bool IsTotalLeagueScoreNewRecord()
		{
			List<LeagueData> list_league_data = UserDataManager.instance.league_data_list;
			int temp_total_score_point = 0;
			for( int i = 0, count = list_league_data.Count ; i < count ; ++i )
			{
				temp_total_score_point += list_league_data[i].total_score;
			}
			
			return ( UserDataManager.instance.achieve_component_record.total_league_point_max < temp_total_score_point );
		}
		
		public static void OnUpdateLeagueScore()
		{
			List<LeagueData> list_league_data = UserDataManager.instance.league_data_list;
			int score_point = 0;
			for( int i = 0, count = list_league_data.Count ; i < count ; ++i )
			{
				score_point += list_league_data[i].total_score;
			}
			
			UserDataManager.instance.UpdateTotalLeaguePoint( score_point );
			UserDataManager.instance.SaveAchieveComponentRecord();
		}

		// save data, game play time		
		public static void UpdatePlayTime( int game_play_time )
		{
			GlobalUIAgent.instance.UpdateAppPlayedTime(); // global ui agent
			UserDataManager.instance.AddGamePlayedTime( game_play_time ); // user data manager			
		}
		
		public static void UpdateFreeLeasePlayerConditionAtGameResult()
		{
			if( !UserDataManager.instance.account_data.on_using_free_player )
			{
				return;
			}
			
			if( !IsUsingFreeLeasePlayerAtCurrentGame() )
			{
				return;
			}
			
			UserDataManager.instance.AddFreeLeasePlayerCount();
			if( UserDataManager.instance.account_data.using_free_player_count >= GameDefine.MAX_USING_COUNT_FOR_FREE_LEASE_PLAYER )
			{
				UserDataManager.instance.OnEndFreeLeasePlayerUsing();
				GlobalUIAgent.instance.JustFinishedLeasePlayer();
				
				UserDataManager.instance.RemovePlayer( GlobalUIAgent.instance.free_lease_player ); // kavini
				if( IsUsingFreeLeasePlayerAsFirstPlayer() )
				{
					if( IsThisPlayerTeamSecondPlayer( (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_KAVINI ) ) // kavini
					{
						UserDataManager.instance.SetSecondPlayerInTeam( (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer.NONE );
					}
					
					UserDataManager.instance.SetFirstPlayerInTeam( (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer.KAKA_FREE_CHARGE ); // kavini
				}
				else
				{
					UserDataManager.instance.SetSecondPlayerInTeam( (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer.NONE );
				}
			}
		}
		
		private static bool IsUsingFreeLeasePlayerAtCurrentGame()
		{
			return ( IsUsingFreeLeasePlayerAsFirstPlayer() || IsUsingFreeLeasePlayerAsSecondPlayer() );
		}
		
		private static bool IsUsingFreeLeasePlayerAsFirstPlayer()
		{
			return ( (int)UserDataManager.instance.current_team.player_1_id == GlobalUIAgent.instance.free_lease_player );
		}
		
		private static bool IsUsingFreeLeasePlayerAsSecondPlayer()
		{
			return ( (int)UserDataManager.instance.current_team.player_2_id == GlobalUIAgent.instance.free_lease_player );
		}
		
		// player
		// player data 0-1. 보유 선수 정보 확인 player_data
		public static FieldPlayerData GetFieldPlayerData( int player_id )
		{
			List<FieldPlayerData> list_field_player_data = UserDataManager.instance.player_list;
			for( int i = 0, count = list_field_player_data.Count ; i < count ; ++i )
			{
				if( (int)list_field_player_data[i].char_table_id == player_id )
				{
					return list_field_player_data[i];
				}
			}
			
			return null;
		}
		
		public static int GetFieldPlayerPossessedCount()
		{
			return UserDataManager.instance.player_list.Count;
		}
		
		// player data 0-2. 보유 감독 정보 확인
		
		public static List<TrainerData> GetTrainerData()
		{
			if( UserDataManager.instance.trainer_list == null
			|| UserDataManager.instance.trainer_list.Count == 0 )
			{
				UserDataManager.instance.CreateTrainerAsDefault();
			}

			return UserDataManager.instance.trainer_list;
		}
		
		public static TrainerData GetTrainerData( int trainer_id )
		{
			List<TrainerData> trainer_list = UserDataManager.instance.trainer_list;
			for( int i = 0, count = trainer_list.Count ; i < count ; ++i )
			{
				if( (int)trainer_list[i].char_table_id == trainer_id )
				{
					return trainer_list[i];
				}
			}
			
			return null;
		}
		
		public static void LevelUpTrainerData( ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer, TrainerData trainer_data )
		{
			List<TrainerData> trainer_list = UserDataManager.instance.trainer_list;
			for( int i = 0, count = trainer_list.Count ; i < count ; ++i )
			{
				if( trainer_list[i].char_table_id == trainer_data.char_table_id )
				{
					trainer_list[i].level = Mathf.Clamp( trainer_list[i].level + 1, 0, 6 );
				}
			}
			UserDataManager.instance.SaveTrainerList();
		}
		
		public static bool IsAbleToLevelUpTrainer( ZaltaRix.SoccerKingLeague.Common.TableObject.TableTrainer table_trainer )
		{
			TrainerData trainer_data = GetTrainerData( table_trainer.trainer_id );
			if( trainer_data == null )
			{
				return false; // not possessed
			}
			
			if( trainer_data.level >= 5 ) // zero base.
			{
				return false; // level is max
			}
			
			return true;
		}
		
		public static bool IsAnyTrainerEmployedInTeam()
		{
			return ( UserDataManager.instance.current_team.trainer_id != ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableTrainer.NONE );
		}
		
		public static bool IsThisTrainerOnEmploying( TrainerData trainer_data )
		{
			if( trainer_data.on_employ )
			{
				return !IsStaffEmployingTimeExpired( trainer_data );
			}
			
			return false;
		}
		
		// player data 0-3. 보유 팀 닥터 정보 확인
		
		public static List<TeamDoctorData> GetTeamDoctorData()
		{
			if( UserDataManager.instance.team_doctor_list == null
				|| UserDataManager.instance.team_doctor_list.Count == 0 )
			{
				UserDataManager.instance.CreateTeamDoctorAsDefault();
			}

			return UserDataManager.instance.team_doctor_list;
		}
		
		public static TeamDoctorData GetTeamDoctorData( int doctor_id )
		{
			List<TeamDoctorData> doctor_list = UserDataManager.instance.team_doctor_list;
			for( int i = 0, count = doctor_list.Count ; i < count ; ++i )
			{
				if( (int)doctor_list[i].char_table_id == doctor_id )
				{
					return doctor_list[i];
				}
			}
			
			return null;
		}
		
		public static bool IsThisDoctorOnEmploying( TeamDoctorData team_doctor_data )
		{
			if( team_doctor_data.free_use )
			{
				return true;
			}
			
			if( team_doctor_data.on_employ )
			{
				return !IsStaffEmployingTimeExpired( team_doctor_data );
			}
			
			return false;
		}
		
		public static bool IsStaffEmployingTimeExpired( TeamDoctorData team_doctor_data )
		{
			return ( team_doctor_data.employ_start_time.AddSeconds( GameDefine.STAFF_EMPLOYING_TIME_ON_SECONDS ) < System.DateTime.Now );
		}
		
		public static bool IsStaffEmployingTimeExpired( TrainerData trainer_data )
		{
			return ( trainer_data.employ_start_time.AddSeconds( GameDefine.STAFF_EMPLOYING_TIME_ON_SECONDS ) < System.DateTime.Now );
		}
		
		public static bool IsAnyTeamDoctorEmployedInTeam()
		{
			return ( UserDataManager.instance.current_team.doctor_id != ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableDoctor.NONE );
		}

		public static bool IsThisPlayerPossessed( int char_id )
		{
			List<FieldPlayerData> list_field_player_data = UserDataManager.instance.player_list;
			for( int i = 0, count = list_field_player_data.Count ; i < count ; ++i )
			{
				if( (int) list_field_player_data[i].char_table_id == char_id )
				{
					return true;
				}
			}
			
			return false;
		}
		
		public static bool HaveBoughtLeasePlayer()
		{
			return UserDataManager.instance.account_data.bought_free_player;
		}

		public static bool IsBuyingPlayerDCCondition()
		{
			if( !IsAnySignForFirstSaleDc() )
			{
				return false;
			}
			
			List<FieldPlayerData> list_player_data = UserDataManager.instance.player_list;
			for( int i = 0, count = list_player_data.Count ; i < count ; ++i )
			{
				SoccerKingLeague.Common.TableObject.TablePlayer table_player = GetTablePlayer( (int)list_player_data[i].char_table_id );
				if( table_player.price_kor > 0 )
				{
					if( UserDataManager.instance.account_data.on_using_free_player
					&& table_player.player_id == GlobalUIAgent.instance.free_lease_player ) // kavini
					{
						continue; // while on leasing, possessing a leasing player is idle thing
					}
					
					return false;
				}
			}
			return true;
		}
		
		public static bool IsConditionToShowEventPopup()
		{
			if( GlobalUIAgent.instance.displayed_event_popup )
			{
				return false;
			}
			
			return true;
		}
		
		public static bool IsTimeToShowFirstSaleDcPopup()
		{
			return IsBuyingPlayerDCCondition();
		}
		
		private static bool IsAnySignForFirstSaleDc()
		{
			return GlobalUIAgent.instance.on_half_sale_player;
		}
		
		private static bool IsDateExpiredFromShowingFirstSalePopup( System.DateTime current_time )
		{			
			if( IsExpiredDateNew( UserDataManager.instance.account_data.showing_first_sale_popup_expired_date ) )
			{
				UserDataManager.instance.UpdateFirstSalePopupExpiredDate( current_time.AddDays( 30 ) );
				return false;
			}
			else
			{
				return ( current_time > UserDataManager.instance.account_data.showing_first_sale_popup_expired_date );
			}
		}
		
		private static bool IsExpiredDateNew( System.DateTime saved_expired_date )
		{
			return saved_expired_date <= new System.DateTime( 1970, 1, 1 );
		}
		
		private static bool IsAbleToShowFirstSalePopupDateCondition()
		{
			if( UserDataManager.instance.account_data.show_first_sale_popup_count >= GameDefine.MAX_COUNT_TO_SHOW_FIRST_SALE_POPUP )
			{
				return false;
			}
			
			if( UserDataManager.instance.account_data.last_show_first_sale_popup.Day == System.DateTime.Now.Day )
			{
				if( UserDataManager.instance.account_data.last_show_first_sale_popup.Month == System.DateTime.Now.Month )
				{
					return false;
				}
			}
			
			return true;
		}
		
		public static bool IsThisPlayerLocked( ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer table_player )
		{
			return !IsAbleToUnlockPlayer( table_player.player_id ); 
		}
		
		public static void SetTeamDataToUserInfo()
		{
			TeamData data = UserDataManager.instance.current_team;
			
			UserInfoObj.Inst.userInfo.team_player_1_id = (SoccerKingLeague.Common.KeyTableEnum)data.player_1_id;
			UserInfoObj.Inst.userInfo.team_player_2_id = (SoccerKingLeague.Common.KeyTableEnum)data.player_2_id;
			UserInfoObj.Inst.userInfo.team_trainer_id = (SoccerKingLeague.Common.KeyTableEnum)data.trainer_id;
			UserInfoObj.Inst.userInfo.team_doctor_id = (SoccerKingLeague.Common.KeyTableEnum)data.doctor_id;
		}
		
		public static bool IsThisPlayerTeamFirstPlayer( int char_id )
		{
			return ( (int)UserDataManager.instance.current_team.player_1_id == char_id );
		}
		
		public static bool IsThisPlayerTeamSecondPlayer( int char_id )
		{
			return ( (int)UserDataManager.instance.current_team.player_2_id == char_id );
		}
		
		public static bool IsThisPlayerTeamPlayer( int char_id )
		{
			return ( IsThisPlayerTeamFirstPlayer( char_id ) || IsThisPlayerTeamSecondPlayer( char_id ) );
		}
		
		public static bool IsThisTrainerTeamEmploying( int trainer_id )
		{
			return ( (int)UserDataManager.instance.current_team.trainer_id == trainer_id );
		}
		
		public static bool IsThisDoctorTeamEmploying( int doctor_id )
		{
			return ( (int)UserDataManager.instance.current_team.doctor_id == doctor_id );
		}
		
		public static bool IsThisGameSoloPlay()
		{
			return ( UserDataManager.instance.current_team.player_2_id == ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer.NONE );
		}
		
		public static bool IsCoinEnough( int price )
		{
			return UserDataManager.instance.account_data.coin >= price;
		}
		
		public static bool IsCashEnough( int price )
		{
			return true;
		}
		
		public static bool IsEnergyEnough()
		{
			if ( UserDataManager.instance.account_data.energy > 0)
			{
				return true;
			}
			else
			{
				return ( UserDataManager.instance.account_data.energy_modified_time.AddSeconds( GameDefine.ENERGY_RECHARGE_SECONDS ) <= System.DateTime.Now ); // 1 energy is charged for every 10 min
			}
		}
		
		public static bool IsEnergyForCustomMissionEnough()
		{
			return ( UserDataManager.instance.account_data.energy_custom_mission > 0 );
		}
		
		private static bool IsEnergyIncreasedByTime()
		{
			System.TimeSpan time_difference = ( System.DateTime.Now - UserDataManager.instance.account_data.energy_modified_time );
			
			if( System.DateTime.Now.Day > UserDataManager.instance.account_data.energy_modified_time.Day )
			{
				return true;
			}
			else if( time_difference.TotalSeconds > GameDefine.ENERGY_RECHARGE_SECONDS )
			{
				return true;
			}
			
			return false;
		}
		
		public static bool IsEnergyFull()
		{
			if( UserDataManager.instance.account_data.energy >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE )
			{
				return true;
			}
			
			int temp_energy = Mathf.FloorToInt( (float)( System.DateTime.Now - UserDataManager.instance.account_data.energy_modified_time ).TotalSeconds / GameDefine.ENERGY_RECHARGE_SECONDS ); // 10 min per energy
			return ( ( UserDataManager.instance.account_data.energy + temp_energy ) >= GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE );
		}
		
		public static int GetTimeToEnergyFullCharged()
		{
			int shortage_energy = GameDefine.MAX_ENERGY_ABLE_TO_AUTO_RECHARGE - UserDataManager.instance.account_data.energy;
			System.DateTime complete_full_charged_time = UserDataManager.instance.account_data.energy_modified_time.AddSeconds( (float)shortage_energy * GameDefine.ENERGY_RECHARGE_SECONDS );
			int seconds = (int)( complete_full_charged_time - System.DateTime.Now ).TotalSeconds;
			return seconds;
		}
		
		public static string GetStringForDisplayEnergyCustomMission()
		{			
			int mission_energy = UserDataManager.instance.account_data.energy_custom_mission;
			return ( mission_energy > GameDefine.DISPLAYED_ENERGY_CUSTOM_MISSION_IN_LOBBY ) ? "99+" : mission_energy.ToString();
		}
		
		public static int GetTotalStageClearScore()
		{
			List<LeagueData> list_league_data = UserDataManager.instance.league_data_list;
			int total_score = 0;
			for( int i = 0, count = list_league_data.Count ; i < count ; ++i )
			{
				total_score += list_league_data[i].total_score;
			}
			
			return total_score;
		}
		
		// stage data
		public static List<StageData> GetListStageDataForLeague( int league_id )
		{
			List<StageData> list_stage_data_for_league = new List<StageData>();
			
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> origin = GetListTableStageForLeague( league_id );
			for( int i = 0, count = origin.Count ; i < count ; ++i )
			{
				StageData user_stage_data = GetStageData( origin[i].stage_id );
				if( user_stage_data != null )
				{
					list_stage_data_for_league.Add( user_stage_data );
				}
			}
			
			return list_stage_data_for_league;
		}
		
		public static StageData GetStageData( int stage_id )
		{
			List<StageData> stage_data_list = UserDataManager.instance.stage_data_list;
			for( int i = 0, count = stage_data_list.Count ; i < count ; ++i )
			{
				if( (int)stage_data_list[i].stage_id == stage_id )
				{
					return stage_data_list[i];
				}
			}
			
			return null; // can be zero, meaning that is no stage_data for that stage_id
		}
		
		public static bool IsThisCustomMissionStageLocked( int stage_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage		table_stage = GetTableStage( stage_id );
			
			if( table_stage.unlock_condition_id == 0 )
			{
				return false;
			}
			
			StageData stage_data = GetStageData( table_stage.unlock_condition_id );
			bool locked = ( ( stage_data == null || stage_data.win_count <= 0 ) );
			
			return locked;
		}
		
		public static bool IsThisStageClear( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			StageData stage_data = GetStageData( table_stage.stage_id );
			return IsThisStageClear( stage_data ); 
		}
		
		// clear count, total score for stage select;
		public static bool IsThisStageClear( StageData stage_data )
		{
			return ( stage_data != null && stage_data.clear_rank > 0 );
		}
		
		// league data
		public static LeagueData GetLeagueData( int league_id )
		{
			List<LeagueData> league_data_list = UserDataManager.instance.league_data_list;
			for( int i = 0, count = league_data_list.Count ; i < count ; ++i )
			{
				if( (int)league_data_list[i].league_id == league_id )
				{
					return league_data_list[i];
				}
			}
			
			return null;
		}
		
		public static bool IsThisLeagueCleared( int league_id )
		{
			List<LeagueData> league_data_list = UserDataManager.instance.league_data_list;
			for( int i = 0, count = league_data_list.Count ; i < count ; ++i )
			{
				if( (int)league_data_list[i].league_id == league_id )
				{
					return league_data_list[i].is_cleared;
				}
			}
			
			return false;
		}

		public static bool AllStageClearedInLeague( int league_id )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> list_stage_table = GetListTableStageForLeague( league_id );
			for( int i = 0, count = list_stage_table.Count ; i < count ; ++i )
			{
				StageData temp_stage_data = GetStageData( list_stage_table[i].stage_id );
				if( temp_stage_data == null || temp_stage_data.clear_rank <= 0 )
				{
					return false;
				}
			}
			
			return true;
		}
		
		public static void GetClearStageCountAndTotalScore( ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague table_league, out int clear_stage_count, out int total_score_sum )
		{
			List<StageData> list_stage_data = GetListStageDataForLeague( table_league.league_id );
			
			int temp_clear_stage_count = 0;
			int temp_localize_total_score = 0;
			for( int i = 0, count = list_stage_data.Count ; i < count ; ++i )
			{
				if( list_stage_data[i].clear_rank > 0 )
				{
					++temp_clear_stage_count;					
					temp_localize_total_score += list_stage_data[i].max_point;
				}
			}
			
			clear_stage_count = temp_clear_stage_count;
			total_score_sum = temp_localize_total_score;
		}
		
		public static bool IsThisLeaguePlayable( int league_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague playable_max_league = GetTableLeague( GlobalUIAgent.instance.playable_max_league_id );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLeague selected_league = GetTableLeague( league_id );
			
			// sort_index는 스테이지 오름차순, 리그 오름차순이 맞아 떨어질 때만. // sort_index가 작을 수록 쉬운 리그
			return ( selected_league.sort_index <= playable_max_league.sort_index );
		}
		
		public static bool IsThisStagePlayable( int stage_id )
		{
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage playable_max_stage = GetTableStage( GlobalUIAgent.instance.playable_max_stage_id );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage selected_stage = GetTableStage( stage_id );
			
			// sort_index는 스테이지 오름차순, 리그 오름차순이 맞아 떨어질 때만. // sort_index가 작을 수록 쉬운 스테이지
			return ( selected_stage.sort_index <= playable_max_stage.sort_index );
		}
		
		public static bool HaveWinThisStage( int stage_id )
		{
			StageData		stage_data = GetStageData( stage_id );
			if( stage_data == null )
			{
				return false;
			}
			
			return ( stage_data.win_count > 0 );
		}

		public static int GetLeagueTotalScore( int league_id )
		{
			List<StageData>		list_stage_data_of_selected_league = GetListStageDataForLeague( league_id );
			
			int total_score = 0;
			for( int i = 0, count = list_stage_data_of_selected_league.Count ; i < count ; ++i )
			{
				if( list_stage_data_of_selected_league[i].clear_rank > 0 )
				{
					total_score += list_stage_data_of_selected_league[i].max_point;
				}
			}
			
			return total_score;
		}
		
		public static int GetMaxPlayableStageAtSelectedLeague( int league_id )
		{
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage> selected_league_list_stage = GetListTableStageForLeague( league_id );
			int playable_max_stage = selected_league_list_stage[0].stage_id;
			for( int i = 0, count = selected_league_list_stage.Count ; i < count ; ++i )
			{
				StageData stage_data = GetStageData( selected_league_list_stage[i].stage_id );
				if( stage_data != null )
				{
					playable_max_stage = (int)stage_data.stage_id;
				}
			}
			
			return playable_max_stage;
		}

		// item data
		
		public static void CheckInitializationConsumableItemDictionary()
		{
			if( UserDataManager.instance.consumable_item_dic == null
				|| UserDataManager.instance.consumable_item_dic.Count == 0 )
			{
				UserDataManager.instance.InitalizeConsumableItemDictionary();
			}
		}
		
		
		public static void CheckInitializationConsumableItemStorageDictionary()
		{
			if( UserDataManager.instance.consumable_item_storage == null
				|| UserDataManager.instance.consumable_item_storage.Count == 0 )
			{
				UserDataManager.instance.InitializeConsumableItemStorage();
			}
		}
		
		public static void CheckInitializationAchieveStateDictionary()
		{
			if( UserDataManager.instance.achieve_state_dic == null
				|| UserDataManager.instance.achieve_state_dic.Count == 0 )
			{
				UserDataManager.instance.CreateNewAchieveStateDictionary();
			}
		}

		public static void CheckInitializationAchieveIncrementDictionary()
		{
			if( UserDataManager.instance.achieve_increment_dic == null
				|| UserDataManager.instance.achieve_increment_dic.Count == 0 )
			{
				UserDataManager.instance.CreateNewAchieveIncrementDictionary();
			}
		}
		
		public static void CheckInitializationMissionData()
		{
			if( UserDataManager.instance.mission_list == null
				|| UserDataManager.instance.mission_list.Count == 0 )
			{
				UserDataManager.instance.CreateNewMissionData();
			}
		}
		
		public static int GetItemCountFromItemStorage( int item_id )
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, int> consumable_item_storage = UserDataManager.instance.consumable_item_storage;
			
			int item_count = 0;
			if( consumable_item_storage.ContainsKey( (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)item_id ) )
			{
				item_count = consumable_item_storage[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)item_id ];
			}
			
			return item_count;
		}
		
		public static int GetAchieveStateFromAchieveStateDic( int achieve_id )
		{
			ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieveStatus received_state = (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieveStatus)0;
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve, ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieveStatus> achieve_state_dic = UserDataManager.instance.achieve_state_dic;
			if( achieve_state_dic.TryGetValue( (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve)achieve_id, out received_state ) )
			{
				return (int)received_state;
			}
			else
			{
				return 0;
			}
		}
		
		public static bool IsPlayerCountInAchieveDicLargerThanPlayerCountInPlayerList( int achieve_key )
		{
			if( achieve_key != (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1
				&& achieve_key != (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2 )
			{
				return true;
			}
			
			Dictionary<string, GPAchievement>	achievement_dic = GooglePlayAgent.GetAchievementDic();
			int count_player_inc_kavini = 0;
			foreach( KeyValuePair<string, GPAchievement> item in achievement_dic )
			{
				int temp_key = (int)AchieveAgent.ConvertGoogleAchieveStringIdToAchieveId( item.Value.id );
				if( temp_key == achieve_key )
				{
					count_player_inc_kavini = item.Value.currentSteps;
					break;
				}
			}
			
			int player_count = GetFieldPlayerPossessedCount();

			return count_player_inc_kavini > player_count;
		}
		
		public static int GetPlayerIncrementCountForAchieveIncrement( int achieve_key )
		{
			if( achieve_key != (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_1
				&& achieve_key != (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableAchieve.ACHIEVE_ID_BUY_PLAYER_COUNT_2 )
			{
				return 0;
			}
			
			Dictionary<string, GPAchievement>	achievement_dic = GooglePlayAgent.GetAchievementDic();
			int count_player_inc_kavini = 0;
			foreach( KeyValuePair<string, GPAchievement> item in achievement_dic )
			{
				int temp_key = (int)AchieveAgent.ConvertGoogleAchieveStringIdToAchieveId( item.Value.id );
				if( temp_key == achieve_key )
				{
					count_player_inc_kavini = item.Value.currentSteps;
					break;
				}
			}
			
			int player_count = GetFieldPlayerPossessedCount();
			return player_count - count_player_inc_kavini;
		}
		
		public static bool IsHonorPointAccumulated()
		{
			return UserDataManager.instance.achieve_component_record.honor_point_accumulated > 0;
		}
		
		public static bool IsLargerHonorPointInClientThanLeaderBoardHonorPoint()
		{
			long honor_point_client = UserDataManager.instance.achieve_component_record.honor_point_client_backup;
			long honor_point_leaderboard = GooglePlayAgent.GetHonorPointFromLeaderBoard();
			return honor_point_client > honor_point_leaderboard;
		}
		
		public static bool IsThisConsumableItemBought( int item_id )
		{
			return UserDataManager.instance.consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)item_id ];
		}
		
		public static void ReleaseItemConsumableSelectionForLockedItem( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;
			
			bool any_changed = false;
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> list_consumable_item_table = GetListTableItemOfTypeConsumable();
			for( int i = 0, count = list_consumable_item_table.Count ; i < count ; ++i )
			{
				if( consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] )
				{
					if( IsThisItemLockedOnThisStage( list_consumable_item_table[i], table_stage ) )
					{
						consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] = false;
						any_changed = true;
					}
				}
			}
			
			if( any_changed )
			{
				UserDataManager.instance.SaveConsumableItemDic();
			}
		}
		
		public static void AutoUseForStockedItem( ZaltaRix.SoccerKingLeague.Common.TableObject.TableStage table_stage )
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, int> consumable_item_storage = UserDataManager.instance.consumable_item_storage;
			
			bool any_changed = false;
			List<ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem> list_consumable_item_table = GetListTableItemOfTypeConsumable();
			for( int i = 0, count = list_consumable_item_table.Count ; i < count ; ++i )
			{
				// if already not seleted, and not disabled on stage 
				if( !consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] )
				{
					if( IsThisItemLockedOnThisStage( list_consumable_item_table[i], table_stage ) )
					{
						continue;
					}
					
					if( IsThisItemMustHaveForTutorial( list_consumable_item_table[i], table_stage ) )
					{
						consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] = true;
						any_changed = true;
					}
					else if( consumable_item_storage[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] > 0 ) // storing consumable item
					{
						consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)list_consumable_item_table[i].item_id ] = true;
						any_changed = true;
					}
				}
			}
			
			if( any_changed )
			{
				UserDataManager.instance.SaveConsumableItemDic();
			}
		}
		
		public static void OnChangeConsumableItemSelectionState( int item_id, out bool able_to_progress, out bool is_selected )
		{
			bool after_state = UserDataManager.instance.consumable_item_dic[ (ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem)item_id ];
			bool available = true;
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableItem table_item = GetTableItem( item_id );
			
			after_state = !after_state;
			
			UserDataManager.instance.SetConsumableItemStage( item_id, after_state );
			is_selected = after_state;
			able_to_progress = available;
		}
		
		public static bool IsBuyingItemBlockedForAbnormalCondition( int item_id )
		{
			if( item_id == (int)ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem.CHANGE_PLAYER
			&& UserDataManager.instance.current_team.player_2_id == ZaltaRix.SoccerKingLeague.Common.KeyEnum_TablePlayer.NONE )
			{
				GlobalUIAgent.instance.OpenMsgbox( delegate() {}, MsgboxType.OneBtn, LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2335 ) );
				
				return true;
			}
			
			return false;
		}

		// savedata
		public static List<SoccerKingLeague.Common.KeyTableEnum> GetBoughtConsumableItemList()
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;			
			List<SoccerKingLeague.Common.KeyTableEnum> consumable_item_list = new List<SoccerKingLeague.Common.KeyTableEnum>();
			
			foreach( KeyValuePair< ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> item in consumable_item_dic )
			{
				if( item.Value )
				{
					consumable_item_list.Add( (SoccerKingLeague.Common.KeyTableEnum)item.Key );
				}
			}
			
			return consumable_item_list;
		}
		
		public static void SetBoughtConsumableItemListToUserInfo()
		{
			UserInfoObj.Inst.userInfo.consumable_item_list.Clear();
			UserInfoObj.Inst.userInfo.consumable_item_list = GetBoughtConsumableItemList();
		}
		
		public static void ResetConsumableItemAfterGamePlay()
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;
			List<SoccerKingLeague.Common.KeyTableEnum> consumable_item_list = UserInfoObj.Inst.userInfo.consumable_item_list;
			
			for( int i = 0, limit = consumable_item_list.Count ; i < limit ; ++i )
			{
				UserDataManager.instance.SetConsumableItemStage( (int)consumable_item_list[i], false );
			}
		}

		// from shop
		public static void OnExchangeCashToCoin( int cash_to_exchange )
		{
			UserDataManager.instance.RemoveCash( cash_to_exchange );
			UserDataManager.instance.AddCoin( cash_to_exchange * GameDefine.EXCHANGE_RATE_CASH_TO_GOLD ); // 1:10 exchange rate
			
			Messenger.Broadcast( "update_coin" );
			Messenger.Broadcast( "update_cash" );
		}
		
		public static void OnBuyEnergy( ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopEnergy table_shop_energy )
		{
			UserDataManager.instance.AddEnergy( table_shop_energy.shopitem_amount + table_shop_energy.shopitem_amount_bonus );
			Messenger.Broadcast( "update_energy" );
			
			bool buying_coin, buying_cash;
			int price_by_resource = 0;
			GetShopEnergyBuyingCondition( table_shop_energy, out buying_coin, out buying_cash, out price_by_resource );
			if( buying_coin )
			{
				UserDataManager.instance.RemoveCoin( price_by_resource );
				Messenger.Broadcast( "update_coin" );
			}
			else if( buying_cash )
			{
				UserDataManager.instance.RemoveCash( price_by_resource );
				Messenger.Broadcast( "update_cash" );
			}
		}
		
		public static void OnBuyCash( ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_google_purchase )
		{
			UserDataManager.instance.AddCash( table_google_purchase.shopitem_amount + table_google_purchase.shopitem_amount_bonus );
			Messenger.Broadcast( "update_cash" );
		}
		
		public static void OnBuyCoin( ZaltaRix.SoccerKingLeague.Common.TableObject.TableGooglePurchase table_google_purcahse )
		{
			UserDataManager.instance.AddCoin( table_google_purcahse.shopitem_amount + table_google_purcahse.shopitem_amount_bonus );
			Messenger.Broadcast( "update_coin" );
			
			UserDataManager.instance.OnBuySomethingInCash();
			
			OutGameEffectObj.instance.OnSuccessGetItem(); // shopevent_effect_on_success_get
			PlayPurchaseButtonSound();
		}
		
		public static void OnBuyPackage( ZaltaRix.SoccerKingLeague.Common.TableObject.TableShopPackage table_shop_package )
		{
			UserDataManager.instance.OnBuyPackage( table_shop_package, true );
		}
		
		// state
		public static IEnumerator ShowTimer( UILabel label_timer, System.DateTime time_employing_started, System.Action call_back )
		{
			System.DateTime time_expired = time_employing_started.AddSeconds( GameDefine.STAFF_EMPLOYING_TIME_ON_SECONDS );
			System.TimeSpan timer_time = ( time_expired - System.DateTime.Now );
			
			while( timer_time >= System.TimeSpan.Zero )
			{
				label_timer.text = string.Format( "{0:d1}:{1:d2}:{2:d2}", timer_time.Hours, timer_time.Minutes, timer_time.Seconds );
				yield return new WaitForSeconds( 1.0f );
				timer_time = ( time_expired - System.DateTime.Now );
			}
			
			call_back(); // will be called when time expired
			
			yield return null;
		}

		// methods for game start, game result
		public static void OnStartGame( int stage_id )
		{
			if( GooglePlayAgent.IsConnectedToGooglePlay() && !GooglePlayAgent.IsUserCanceled() )
			{
				GooglePlayAgent.LoadAchievements();
				GooglePlayAgent.LoadLeaderboard();
			}
		
			SetPlayerUnlockStateOnGameStart();
			
			UserDataManager.instance.AddStagePlayCount( stage_id );
			GlobalUIAgent.instance.EnterToInGame();
			if( GlobalUIAgent.instance.on_mission_mode )
			{
				UserDataManager.instance.RemoveEnergyCustomMission( 1 );
				Messenger.Broadcast( "update_energy_custom_mission" );
			}
			else
			{
				UserDataManager.instance.RemoveEnergy( GameDefine.ENERGY_CONSUMED_FOR_GAME );
			}
		}
		
		// sound
		public static void PlayBGM( string music_name )
		{
			if( UserDataManager.instance.user_game_setting._bgm_on )
			{
				AudioController.PlayMusic( music_name );
			}
		}
		
		public static void PlayEffectSound( string sound_name )
		{
			if( UserDataManager.instance.user_game_setting._effect_sound_on )
			{
				AudioController.Play( sound_name );
			}
		}

		public static void PlayNormalButtonSound()
		{
			PlayEffectSound( "soccer_ui_button" );
		}
		
		public static void PlayNextButtonSound()
		{
			PlayEffectSound( "soccer_ui_next" );
		}
		
		public static void PlayGetCharacterButtonSound()
		{
			PlayEffectSound( "soccer_ui_get_character" );
		}
		
		public static void PlayPurchaseButtonSound()
		{
			PlayEffectSound( "soccer_ui_purchase" );
		}
		
		public static void PlayRankStarSound()
		{
			PlayEffectSound( "soccer_ui_rank_star" );
		}
		
		public static void PlayCrowdWinSound()
		{
			PlayEffectSound( "soccer_crowd_win" );
		}
		
		public static void PlayCrowdLoseSound()
		{
			PlayEffectSound( "soccer_crowd_lose" );
		}
		
		public static void PlayExplosionSound()
		{
			PlayEffectSound( "soccer_attack" );
		}

		// vibration
		public static void DoVibration()
		{
			if( UserDataManager.instance.user_game_setting._vibration_on )
			{
#if UNITY_EDITOR || UNITY_IOS || UNITY_ANDROID
				Handheld.Vibrate();
#endif
			}
		}
		
		// ui_tutorial
		public static bool IsFirstGame()
		{
			return GlobalUIAgent.instance.is_first_game;
		}
		
		public static void OnUITutorialEnd()
		{
			GlobalUIAgent.instance.SetFirstGameFlag( false );
			UserDataManager.instance.OnUITutorialEnded();
		}
		
		// message
		public static List<MessageData> GetMessageDataList()
		{
			return UserDataManager.instance.message_list;
		}
		
		public static void ClearExpiredMessage()
		{
			UserDataManager.instance.ClearExpriedMessageFromMessageList();
		}
		
		public static void GetNewMailFromGooglePlay()
		{
			if( !GooglePlayAgent.IsConnectedToGooglePlay() )
			{
				return;
			}
			
			if( !GooglePlayAgent.IsInternetConnected() )
			{
				return;
			}
			
			GooglePlayAgent.GetAllMail( SendMailToMessageList );
		}
		
		private static void SendMailToMessageList( bool is_success, List<object> res_dic )
		{
			if( !is_success )
			{
				return;
			}
			
			List<MessageData> list_new_msg = new List<MessageData>();
			
			foreach( object item in res_dic )
			{
                Dictionary<string, object> mail_dic = item as Dictionary<string, object>;
                MessageData temp_msg_data = new MessageData();
				
				foreach( KeyValuePair<string, object> item_mail_dic in mail_dic )
				{
					temp_msg_data.version = GetUserDataVersion();
					temp_msg_data.message_id = UserDataManager.instance.GenerateMailUid();
					temp_msg_data.is_read = false;
				
					if( item_mail_dic.Key == "message_title" )
					{
						temp_msg_data.subject = (string)item_mail_dic.Value;
					}
					else if( item_mail_dic.Key == "message_body" )
					{
						temp_msg_data.context = (string)item_mail_dic.Value;
					}

					temp_msg_data.sender_name = "GM";
					temp_msg_data.received_time = System.DateTime.Now;
					temp_msg_data.expired_time = System.DateTime.Now.AddDays( 30 );
				}
				
				list_new_msg.Add( temp_msg_data );
			}
			
			if( list_new_msg.Count != 0 )
			{
				UserDataManager.instance.EnrollNewMessageDataList( list_new_msg );
			}
		}
		
		public static bool IsNewMail()
		{
			List<MessageData> list_msg = UserDataManager.instance.message_list;
			if( list_msg == null 
				|| list_msg.Count == 0 )
			{
				return false;
			}
			for( int i = 0, count = list_msg.Count ; i < count ; ++i )
			{
				if( !list_msg[i].is_read )
				{
					return true;
				}
			}

			return false;			
		}
		
		// cash_data
		
		// from ui user
		public static bool HavePaidInCash()
		{
			return UserDataManager.instance.account_data.have_paid_in_cash;
		}
		// save data ui_user

		public static void RecordRejectionToLoadAutoSaveFromBackupData()
		{
			UserDataManager.instance.OnRejectionForLoadBackup();
		}
		
		public static bool HaveRejectedToLoadFromBackupData()
		{
			return UserDataManager.instance.account_data.have_rejected_load_autosave_backup;
		}
		
		public static int GetAchievementIncrementValue( int total_count, int achieve_id )
		{
			Dictionary<string, GPAchievement> achievement_dic = GooglePlayAgent.GetAchievementDic();
			GPAchievement achievement;
			int achievement_current_steps = 0;
			if( achievement_dic.TryGetValue( AchieveAgent.ConvertAchieveIdToGoogleAchieveStringId( achieve_id ), out achievement ) )
			{
				achievement_current_steps = achievement.currentSteps;
			}
			else
			{
				achievement_current_steps = total_count; // default
			}
			
			return ( total_count - achievement_current_steps );
		}
		
		// lease field player for experience ui_user
		public static bool IsAbleToDemandLeaseFieldPlayer()
		{
			if( HaveBoughtLeasePlayer()
				|| UserDataManager.instance.account_data.have_finished_rent_period
				|| UserDataManager.instance.account_data.on_using_free_player )
			{
				return false;
			}

			return ( UserDataManager.instance.account_data.game_start_count <= GameDefine.MAX_GAME_START_COUNT_FOR_FREE_LEASE );
		}
		
		public static bool IsConditionToShowAdsBannerNotOverlappingLeaseFieldPlayer()
		{
			if( HaveBoughtLeasePlayer()
				|| UserDataManager.instance.account_data.have_finished_rent_period
				|| UserDataManager.instance.account_data.on_using_free_player )
			{
				return true;
			}

			return ( UserDataManager.instance.account_data.game_start_count  > GameDefine.MAX_GAME_START_COUNT_FOR_FREE_LEASE );
		}
		
		public static bool IsThisPlayerOnLease( int char_id )
		{
			if( char_id != GlobalUIAgent.instance.free_lease_player ) // kavini
			{
				return false;
			}
			
			if( !IsThisPlayerPossessed( char_id ) )
			{
				return false;
			}
			
			if( HaveBoughtLeasePlayer() )
			{
				return false;
			}
			
			return ( UserDataManager.instance.account_data.using_free_player_count <= GameDefine.MAX_USING_COUNT_FOR_FREE_LEASE_PLAYER );
		}

		public static int GetPlayableGameCountForLeasePlayer()
		{
			return ( GameDefine.MAX_USING_COUNT_FOR_FREE_LEASE_PLAYER - UserDataManager.instance.account_data.using_free_player_count );
		}		

		// ui debounce ui_user
		public static void DoProcessAfterSeeingAdsForCoin()
		{
			UserDataManager.instance.OnSeeAdsForGetCoin();
		}
		
		public static bool HaveSeenAdsForCoinToday()
		{
			return System.DateTime.Now.DayOfYear == UserDataManager.instance.account_data.last_see_ads_time.DayOfYear;
		}
		
		public static int GetRewardsForSeeingAdsAsCoin()
		{
			if( UserDataManager.instance.account_data.today_see_ads_count >= 3 )
			{
				return 600;
			}
			else if( UserDataManager.instance.account_data.today_see_ads_count == 2 )
			{
				return 550;
			}
			else
			{
				return 500;
			}
		}
		
		// daily log in reward ui_user
		
		public static bool IsAbleToGetLogInReward( System.DateTime current_time )
		{
			System.DateTime recent_time_got_log_in_reward = UserDataManager.instance.account_data.recent_login_bonus_received_time;			
			if( current_time.Day != recent_time_got_log_in_reward.Day )
			{
				return true;
			}
			
			if( current_time.Month != recent_time_got_log_in_reward.Month
				|| current_time.Year != recent_time_got_log_in_reward.Year )
			{
				return true;
			}
			
			return false;
		}
		
		public static void OnReceiveLogInReward( System.DateTime current_time )
		{
			List<MessageData> list_new_msg = new List<MessageData>();
			
			list_new_msg.Add( GetMessageDataForDailyLoginReward( current_time ) );
			
			UserDataManager.instance.EnrollNewMessageDataList( list_new_msg );
			UserDataManager.instance.UpdateLogInBonusReceivedTime( current_time );
		}
		
		private static MessageData GetMessageDataForDailyLoginReward( System.DateTime current_time )
		{
			MessageData msg_data = new MessageData();
			msg_data.version = GetUserDataVersion();
			
			int login_reward_index = GetLogInRewardIdForLogInReward( current_time.DayOfWeek );
			ZaltaRix.SoccerKingLeague.Common.TableObject.TableLoginreward table_log_in_reward = GetTableLogInReward( login_reward_index );
			if( table_log_in_reward == null )
			{
				return null;
			}
			
			if( table_log_in_reward.coin_reward > 0 )
			{
				msg_data = GetMessageData( LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2606 ), string.Empty, "coin", table_log_in_reward.coin_reward );
			}
			else if( table_log_in_reward.ticket_reward > 0 )
			{
				msg_data = GetMessageData( LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2606 ), string.Empty, "ticket", table_log_in_reward.ticket_reward );
			}
			else if( table_log_in_reward.ball_reward > 0 )
			{
				msg_data = GetMessageData( LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2606 ), string.Empty, "ap", table_log_in_reward.ball_reward );
			}
			else if( table_log_in_reward.item_reward_num > 0 )
			{
				msg_data = GetMessageData( LocalizeAgent.instance.GetTextForUIText( (SoccerKingLeague.Common.KeyTableEnum)2606 ), string.Empty, GetDefinedItemNameForItemReward( table_log_in_reward.item_reward ), table_log_in_reward.item_reward_num );
			}
			
			return msg_data;
		}
		
		private static int GetLogInRewardIdForLogInReward( System.DayOfWeek day_of_week )
		{
			switch( day_of_week )
			{
				case System.DayOfWeek.Monday:
					return 2585;
				case System.DayOfWeek.Tuesday:
					return 2586;
				case System.DayOfWeek.Wednesday:
					return 2587;
				case System.DayOfWeek.Thursday:
					return 2588;
				case System.DayOfWeek.Friday:
					return 2589;
				case System.DayOfWeek.Saturday:
					return 2590;
				case System.DayOfWeek.Sunday:
					return 2591;
				default:
					return 0;
			}
		}
		
		// item reward value as defined
		private static string GetDefinedItemNameForItemReward( int item_id )
		{
			switch( item_id )
			{
				case 1435:
					return "sudden_player_change";
				case 1436:
					return "health_boost";
				case 1437:
					return "shooting_power_boost";
				case 1438:
					return "powerful_breakthrough";
				case 1439:
					return "evasion_boost";
				case 1440:
					return "additional_offense";
				case 1441:
					return "deadly_power";
				default:
					return string.Empty;
			}
		}
		
		// daily mission ui_user
		private static int GetDailyMissionIdForDailyMission( System.DayOfWeek day_of_week )
		{
			switch( day_of_week )
			{
				case System.DayOfWeek.Monday:
					return 2577;
				case System.DayOfWeek.Tuesday:
					return 2578;
				case System.DayOfWeek.Wednesday:
					return 2579;
				case System.DayOfWeek.Thursday:
					return 2580;
				case System.DayOfWeek.Friday:
					return 2581;
				case System.DayOfWeek.Saturday:
					return 2582;
				case System.DayOfWeek.Sunday:
					return 2583;
				default:
					return 0;
			}
		}
		
		public static bool IsThisMissionCleared( int mission_stage_id )
		{
			SoccerKingLeague.Common.KeyEnum_TableStage temp_mission_key = (SoccerKingLeague.Common.KeyEnum_TableStage)mission_stage_id;
			List<MissionData> list_saved_mission_data = UserDataManager.instance.mission_list;
			
			for( int i = 0, count = list_saved_mission_data.Count ; i < count ; ++i )
			{
				if( list_saved_mission_data[i].mission_id == temp_mission_key )
				{
					return ( list_saved_mission_data[i].today_clear_count > 0 );
				}
			}
			return false;
		}
		
		public static bool IsDateChangedForMission( System.DateTime current_time )
		{
			System.DateTime last_played_time = UserDataManager.instance.account_data.recent_mission_played_time;
			
			return ( ( current_time.Day != last_played_time.Day )
				|| ( current_time.Month != last_played_time.Month )
				|| ( current_time.Year != last_played_time.Year ) );
		}

		public static int GetClearCountForDailyMissionInDifficulty( List<int> list_stage_in_difficulty )
		{
			int clear_count_in_this_difficulty = 0;
			for( int i = 0, count = list_stage_in_difficulty.Count ; i < count ; ++i )
			{
				if( IsThisMissionCleared( list_stage_in_difficulty[i] ) )
				{
					++clear_count_in_this_difficulty;
				}
			}
			return clear_count_in_this_difficulty;
		}
		
		public static void UpdateRewardForDailyMissionClearToUserData( ZaltaRix.SoccerKingLeague.Common.TableObject.TableMissionreward table_mission_reward )
		{
			if( table_mission_reward.coin_reward > 0 )
			{
				UserDataManager.instance.AddCoin( table_mission_reward.coin_reward );
			}
			
			if( table_mission_reward.ball_reward > 0 )
			{
				UserDataManager.instance.AddEnergy( table_mission_reward.ball_reward );
			}
			
			if( table_mission_reward.honor_point_reward > 0 )
			{
				if( GooglePlayAgent.IsConnectedToGooglePlay() )
				{
					GooglePlayAgent.ReportLeaderboard( AchieveAgent.GetLeaderboardId_ForHonorPoint(), table_mission_reward.honor_point_reward );
				}
			}
		}
		
		public static bool IsAllClearedDailyMissionAtThisDifficultyAtTodayFirst( int mission_stage_id, out int index_difficulty )
		{
			List<int> list_stage_in_difficulty = new List<int>();
			list_stage_in_difficulty = GetDailyMissionStageListContainingThisStageDifficulty( mission_stage_id, out index_difficulty );
			if( list_stage_in_difficulty == null )
			{
				return false;
			}
			
			int clear_count_in_current_difficulty = GetClearCountForDailyMissionInDifficulty( list_stage_in_difficulty );
			
			return ( clear_count_in_current_difficulty == list_stage_in_difficulty.Count && !GetDailyMissionClearedAtIndexDifficulty( index_difficulty ) );
		}
		
		private static List<int> GetDailyMissionStageListContainingThisStageDifficulty( int mission_stage_id, out int index_difficulty )
		{
			List<int> list_mission_stage_easy = new List<int>();
			List<int> list_mission_stage_normal = new List<int>();
			List<int> list_mission_stage_hard = new List<int>();

			GetDailyMissionStageListClassifiedAsDifficulty( out list_mission_stage_easy, out list_mission_stage_normal, out list_mission_stage_hard );
				
			for( int i = 0, count = list_mission_stage_easy.Count ; i < count ; ++i )
			{
				if( list_mission_stage_easy[i] == mission_stage_id )
				{
					index_difficulty = 0;
					return list_mission_stage_easy;
				}
			}
			
			for( int i = 0, count = list_mission_stage_normal.Count ; i < count ; ++i )
			{
				if( list_mission_stage_normal[i] == mission_stage_id )
				{
					index_difficulty = 1;
					return list_mission_stage_normal;
				}
			}
			
			for( int i = 0, count = list_mission_stage_hard.Count ; i < count ; ++i )
			{
				if( list_mission_stage_hard[i] == mission_stage_id )
				{
					index_difficulty = 2;
					return list_mission_stage_hard;
				}
			}
			
			index_difficulty = -1;
			return null;
		}

		public static bool GetDailyMissionClearedAtIndexDifficulty( int index_difficulty )
		{
			switch( index_difficulty )
			{
				case 0:
					return UserDataManager.instance.account_data.cleared_all_in_mission_easy;
				case 1:
					return UserDataManager.instance.account_data.cleared_all_in_mission_normal;
				case 2:
					return UserDataManager.instance.account_data.cleared_all_in_mission_hard;
				default:
					return false;
			}
		}
		
		public static void UpdateNewDailyMissionClearAtIndexDifficulty( int index_difficulty )
		{
			switch( index_difficulty )
			{
				case 0:
					UserDataManager.instance.UpdateAllClearOnMissionEasy();
					break;
				case 1:
					UserDataManager.instance.UpdateAllClearOnMissionNormal();
					break;
				case 2:
					UserDataManager.instance.UpdateAllClearOnMissionHard();
					break;
				default:
					break;
			}
		}

		// version
		public static int GetUserDataVersion()
		{
			return UserDataManager.instance.bundle_version;
		}
		
		public static void SyncAllSavedDataVersion( int current_version )
		{
			SyncAccountData( current_version, UserDataManager.instance.account_data );
			SyncPlayerList( current_version, UserDataManager.instance.player_list );
			SyncTeamDoctorList( current_version, UserDataManager.instance.team_doctor_list );
			SyncTrainerList( current_version, UserDataManager.instance.trainer_list );
			SyncTeamData( current_version, UserDataManager.instance.current_team );
			SyncLeagueDataList( current_version, UserDataManager.instance.league_data_list );
			SyncStageDataList( current_version, UserDataManager.instance.stage_data_list );
			SyncConsumableItemDic( current_version, UserDataManager.instance.saved_consumable_item_dic_version );
			SyncConsumableItemStorage( current_version, UserDataManager.instance.saved_consumable_item_storage_version );
			SyncAchieveComponentRecord( current_version, UserDataManager.instance.achieve_component_record );
			SyncAchieveStateDic( current_version, UserDataManager.instance.saved_achieve_state_dic_version );
			SyncAchieveIncrementDic( current_version, UserDataManager.instance.saved_achieve_increment_dic_version );
			SyncMessageDataList( current_version, UserDataManager.instance.message_list );
			SyncMissionDataList( current_version, UserDataManager.instance.mission_list );
			SyncGameSettingData( current_version, UserDataManager.instance.user_game_setting );
		}
		
		public static bool IsVersionChanged( int current_version, int saved_version )
		{
			return ( current_version > saved_version );
		}
		
		// AccountData
		public static void SyncAccountData( int current_version, AccountData account_data )
		{
			if( account_data == null )
			{
				return;
			}
			
			int saved_version = account_data.version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateAccountDataVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveAccountData();
		}
		
		public static void UpdateAccountDataVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpAccoutDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpAccoutDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		private static void VersionUpAccoutDataToVersion_1( int saved_versions )
		{
			if( saved_versions == 0 )
			{
				AccountData new_account_data = new AccountData();
				AccountData saved_account_data = UserDataManager.instance.account_data;
				
				new_account_data.version = 1;
				new_account_data.account_uid = saved_account_data.account_uid;
				new_account_data.cash = saved_account_data.cash;
				new_account_data.coin = saved_account_data.coin;
				new_account_data.energy = saved_account_data.energy;
				new_account_data.energy_modified_time = saved_account_data.energy_modified_time;
				new_account_data.nick_name = saved_account_data.nick_name;
				
				new_account_data.energy_custom_mission = saved_account_data.energy_custom_mission;
				new_account_data.mail_uid = saved_account_data.mail_uid;
				new_account_data.time_app_playing = saved_account_data.time_app_playing;
				new_account_data.time_game_played = saved_account_data.time_game_played;
				new_account_data.have_paid_in_cash = saved_account_data.have_paid_in_cash;
				new_account_data.have_rejected_load_autosave_backup = saved_account_data.have_rejected_load_autosave_backup;
				
				new_account_data.game_start_count = saved_account_data.game_start_count;
				new_account_data.on_using_free_player = saved_account_data.on_using_free_player;
				new_account_data.using_free_player_count = saved_account_data.using_free_player_count;
				new_account_data.have_finished_rent_period = saved_account_data.have_finished_rent_period;
				new_account_data.bought_free_player = saved_account_data.bought_free_player;
				new_account_data.today_see_ads_count = saved_account_data.today_see_ads_count;
				new_account_data.last_see_ads_time = saved_account_data.last_see_ads_time;
				new_account_data.last_show_first_sale_popup = saved_account_data.last_show_first_sale_popup;
				new_account_data.show_first_sale_popup_count = saved_account_data.show_first_sale_popup_count;

				new_account_data.recent_login_bonus_received_time = System.DateTime.Now.AddDays( -1 );
				new_account_data.recent_mission_played_time = System.DateTime.Now.AddDays( -1 );
				new_account_data.cleared_all_in_mission_easy = false;
				new_account_data.cleared_all_in_mission_normal = false;
				new_account_data.cleared_all_in_mission_hard = false;
				
				new_account_data.showing_first_sale_popup_expired_date = new System.DateTime( 1970, 1, 1 ); // new value
				
				bool have_scimitar_substitution = IsThisPlayerPossessed( (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SCIMITAR ); // scimitar data
				if( have_scimitar_substitution )
				{
					ZaltaRix.SoccerKingLeague.Common.TableObject.TablePlayer player_table_scimitar_substution = GetTablePlayer( (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SCIMITAR ); // scimitar data
					new_account_data.coin += player_table_scimitar_substution.price_coin;
				}
				
				UserDataManager.instance.RefreshAccountDataForVersionUp( new_account_data );
			}
		}
		
		private static void VersionUpAccoutDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpAccoutDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.account_data.version = 2;
			}
		}
		
		// FieldPlayerData
		public static void SyncPlayerList( int current_version, List<FieldPlayerData> player_list )
		{
			if( player_list == null || player_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = player_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdatePlayerListVersionUp( current_version, saved_version );
			UserDataManager.instance.SavePlayerList();
		}
		
		public static void UpdatePlayerListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpPlayerListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpPlayerListDataToVersion_2( saved_version );
					break;
				default:
					break;
			}
		}
		
		public static void VersionUpPlayerListDataToVersion_1( int saved_version )
		{
			List<FieldPlayerData> list_player = UserDataManager.instance.player_list;
			for( int i = 0, count = list_player.Count ; i < count ; ++i )
			{
				list_player[i].version = 1;
			}
			
			if( !IsThisPlayerPossessed( (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SCIMITAR ) ) // for version up of player data
			{
				UserDataManager.instance.AddNewPlayer( (int)ZaltaRix.SoccerKingLeague.Common.KeyTableEnum.PLAYER_SCIMITAR );
			}
		}
		
		private static void VersionUpPlayerListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpPlayerListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<FieldPlayerData> list_player = UserDataManager.instance.player_list;
				for( int i = 0, count = list_player.Count ; i < count ; ++i )
				{
					list_player[i].version = 2;
				}
			}
		}
		
		// TeamDoctorData
		public static void SyncTeamDoctorList( int current_version, List<TeamDoctorData> team_doctor_list )
		{
			if( team_doctor_list == null || team_doctor_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = team_doctor_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateTeamDoctorListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveTeamDoctorList();
		}
		
		public static void UpdateTeamDoctorListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpTeamDoctorListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpTeamDoctorListDataToVersion_2( saved_version );
					break;
				default:
					break;
			}
		}
		
		public static void VersionUpTeamDoctorListDataToVersion_1( int saved_version )
		{
			List<TeamDoctorData> list_team_doctor = UserDataManager.instance.team_doctor_list;
			for( int i = 0, count = list_team_doctor.Count ; i < count ; ++i )
			{
				list_team_doctor[i].version = 1;
			}
		}
		
		private static void VersionUpTeamDoctorListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpTeamDoctorListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<TeamDoctorData> list_team_doctor = UserDataManager.instance.team_doctor_list;
				for( int i = 0, count = list_team_doctor.Count ; i < count ; ++i )
				{
					list_team_doctor[i].version = 2;
				}
			}
		}
		
		// TrainerData
		public static void SyncTrainerList( int current_version, List<TrainerData> trainer_list )
		{
			if( trainer_list == null || trainer_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = trainer_list[0].version;
			
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateTrainerListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveTrainerList();
		}
		
		public static void UpdateTrainerListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpTrainerListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpTrainerListDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpTrainerListDataToVersion_1( int saved_version )
		{
			List<TrainerData> list_trainer = UserDataManager.instance.trainer_list;
			for( int i = 0, count = list_trainer.Count ; i < count ; ++i )
			{
				list_trainer[i].version = 1;
			}
		}
		
		private static void VersionUpTrainerListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpTrainerListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<TrainerData> list_trainer = UserDataManager.instance.trainer_list;
				for( int i = 0, count = list_trainer.Count ; i < count ; ++i )
				{
					list_trainer[i].version = 2;
				}
			}
		}
		
		// TeamData
		public static void SyncTeamData( int current_version, TeamData team_data )
		{
			if( team_data == null )
			{
				return;
			}
			
			int saved_version = team_data.version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateTeamDataVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveTeamData();
		}
		
		public static void UpdateTeamDataVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpTeamDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpTeamDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpTeamDataToVersion_1( int saved_version )
		{
			if( saved_version == 0 )
			{
				UserDataManager.instance.current_team.version = 1;
			}
		}
		
		private static void VersionUpTeamDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpTeamDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.current_team.version = 2;
			}
		}
		
		// LeagueData
		public static void SyncLeagueDataList( int current_version, List<LeagueData> league_data_list )
		{
			if( league_data_list == null || league_data_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = league_data_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateLeagueDataListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveLeagueDataList();
		}
		
		public static void UpdateLeagueDataListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpLeagueDataListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpLeagueDataListDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpLeagueDataListDataToVersion_1( int saved_version )
		{
			List<LeagueData> list_league = UserDataManager.instance.league_data_list;
			for( int i = 0, count = list_league.Count ; i < count ; ++i )
			{
				list_league[i].version = 1;
			}
		}
		
		private static void VersionUpLeagueDataListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpLeagueDataListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<LeagueData> list_league = UserDataManager.instance.league_data_list;
				for( int i = 0, count = list_league.Count ; i < count ; ++i )
				{
					list_league[i].version = 2;
				}
			}
		}
		
		// StageData
		public static void SyncStageDataList( int current_version, List<StageData> stage_data_list )
		{
			if( stage_data_list == null || stage_data_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = stage_data_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateStageDataListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveStageDataList();
		}
		
		public static void UpdateStageDataListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpStageDataListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpStageDataListDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpStageDataListDataToVersion_1( int saved_version )
		{
			List<StageData> list_stage = UserDataManager.instance.stage_data_list;
			for( int i = 0, count = list_stage.Count ; i < count ; ++i )
			{
				list_stage[i].version = 1;
			}
		}
		
		private static void VersionUpStageDataListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpStageDataListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<StageData> list_stage = UserDataManager.instance.stage_data_list;
				for( int i = 0, count = list_stage.Count ; i < count ; ++i )
				{
					list_stage[i].version = 2;
				}
			}
		}
		
		// ConsumableItemData
		public static void SyncConsumableItemDic( int current_version, int saved_consumable_item_dic_version )
		{
			if( !IsVersionChanged( current_version, saved_consumable_item_dic_version ) )
			{
				return;
			}
			
			UpdateConsumableItemDicVersionUp( current_version, saved_consumable_item_dic_version );
			UserDataManager.instance.SaveConsumableItemDic();
		}

		public static void UpdateConsumableItemDicVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpConsumableItemDicToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpConsumableItemDicToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpConsumableItemDicToVersion_1( int saved_version )
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, bool> consumable_item_dic = UserDataManager.instance.consumable_item_dic;
		}
		
		private static void VersionUpConsumableItemDicToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpConsumableItemDicToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
		}
		
		// ConsumableItemStorage
		public static void SyncConsumableItemStorage( int current_version, int saved_consumable_item_storage_version )
		{
			if( !IsVersionChanged( current_version, saved_consumable_item_storage_version ) )
			{
				return;
			}
			
			UpdateConsumableItemStorageVersionUp( current_version, saved_consumable_item_storage_version );
			UserDataManager.instance.SaveConsumableItemStorage();
		}
		
		public static void UpdateConsumableItemStorageVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpConsumableItemStorageToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpConsumableItemStorageToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpConsumableItemStorageToVersion_1( int saved_version )
		{
			Dictionary<ZaltaRix.SoccerKingLeague.Common.KeyEnum_TableItem, int> consumable_item_storage = UserDataManager.instance.consumable_item_storage;
		}
		
		private static void VersionUpConsumableItemStorageToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpConsumableItemStorageToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
		}
		
		// AchieveComponentRecord
		public static void SyncAchieveComponentRecord( int current_version, AchieveComponentRecord achieve_component_record )
		{
			if( achieve_component_record == null )
			{
				return;
			}
			
			int saved_version = achieve_component_record.version;
			
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateAchieveComponentRecordVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveAchieveComponentRecord();
		}
		
		public static void UpdateAchieveComponentRecordVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpAchieveComponentRecordToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpAchieveComponentRecordToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		private static void VersionUpAchieveComponentRecordToVersion_1( int saved_versions )
		{
			if( saved_versions == 0 )
			{
				UserDataManager.instance.achieve_component_record.version = 1;
			}
		}
		
		private static void VersionUpAchieveComponentRecordToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpAchieveComponentRecordToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.achieve_component_record.version = 2;
			}
		}
		
		// AchieveStateDic
		public static void SyncAchieveStateDic( int current_version, int achieve_state_dic_version )
		{
			if( !IsVersionChanged( current_version, achieve_state_dic_version ) )
			{
				return;
			}
			
			UpdateAchieveStateDicVersionUp( current_version, achieve_state_dic_version );
			UserDataManager.instance.SaveAchieveStateDic();
		}
		
		public static void UpdateAchieveStateDicVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpAchieveStateDicToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpAchieveStateDicToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		private static void VersionUpAchieveStateDicToVersion_1( int saved_versions )
		{
			if( saved_versions == 0 )
			{
				UserDataManager.instance.saved_achieve_state_dic_version = 1;
			}
		}
		
		private static void VersionUpAchieveStateDicToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpAchieveStateDicToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.saved_achieve_state_dic_version = 2;
			}
		}
		
		// AchieveIncrementDic
		public static void SyncAchieveIncrementDic( int current_version, int achieve_increment_dic_version )
		{
			if( !IsVersionChanged( current_version, achieve_increment_dic_version ) )
			{
				return;
			}
			
			UpdateAchieveIncrementDicVersionUp( current_version, achieve_increment_dic_version );
			UserDataManager.instance.SaveAchieveIncrementDic();
		}
		
		public static void UpdateAchieveIncrementDicVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpAchieveIncrementDicToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpAchieveIncrementDicToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		private static void VersionUpAchieveIncrementDicToVersion_1( int saved_versions )
		{
			if( saved_versions == 0 )
			{
				UserDataManager.instance.saved_achieve_increment_dic_version = 1;
			}
		}
		
		private static void VersionUpAchieveIncrementDicToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpAchieveIncrementDicToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.saved_achieve_increment_dic_version = 2;
			}
		}
		
		// MessageData
		public static void SyncMessageDataList( int current_version, List<MessageData> message_list )
		{
			if( message_list == null || message_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = message_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateMessageDataListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveMessageDataList();
		}
		
		public static void UpdateMessageDataListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpMessageListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpMessageListDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpMessageListDataToVersion_1( int saved_version )
		{
			List<MessageData> list_msg = UserDataManager.instance.message_list;
			for( int i = 0, count = list_msg.Count ; i < count ; ++i )
			{
				list_msg[i].version = 1;
			}
		}
		
		private static void VersionUpMessageListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpMessageListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<MessageData> list_msg = UserDataManager.instance.message_list;
				for( int i = 0, count = list_msg.Count ; i < count ; ++i )
				{
					list_msg[i].version = 2;
				}
			}
		}
		
		// MissionData
		public static void SyncMissionDataList( int current_version, List<MissionData> mission_list )
		{
			if( mission_list == null || mission_list.Count == 0 )
			{
				return;
			}
			
			int saved_version = mission_list[0].version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateMissionListVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveMissionDataList();
		}
		
		public static void UpdateMissionListVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpMissionListDataToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpMissionListDataToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		public static void VersionUpMissionListDataToVersion_1( int saved_version )
		{
			List<MissionData> list_mission = UserDataManager.instance.mission_list;
			for( int i = 0, count = list_mission.Count ; i < count ; ++i )
			{
				list_mission[i].version = 1;
			}
		}
		
		private static void VersionUpMissionListDataToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpMissionListDataToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				List<MissionData> list_mission = UserDataManager.instance.mission_list;
				for( int i = 0, count = list_mission.Count ; i < count ; ++i )
				{
					list_mission[i].version = 2;
				}
			}
		}
		
		// GameSetting
		public static void SyncGameSettingData( int current_version, GameSetting game_setting )
		{
			if( game_setting == null )
			{
				return;
			}
			
			int saved_version = game_setting.version;
			if( !IsVersionChanged( current_version, saved_version ) )
			{
				return;
			}
			
			UpdateGameSettingVersionUp( current_version, saved_version );
			UserDataManager.instance.SaveSettingData();
		}
		
		public static void UpdateGameSettingVersionUp( int current_version, int saved_version )
		{
			switch( current_version )
			{
				case 0:
					break;
					
				case 1:
					VersionUpGameSettingToVersion_1( saved_version );
					break;
					
				case 2:
					VersionUpGameSettingToVersion_2( saved_version );
					break;
					
				default:
					break;
			}
		}
		
		private static void VersionUpGameSettingToVersion_1( int saved_versions )
		{
			if( saved_versions == 0 )
			{
				UserDataManager.instance.user_game_setting.version = 1;
			}
		}
		
		private static void VersionUpGameSettingToVersion_2( int saved_version )
		{
			int need_to_update_version_to = saved_version;
			
			if( need_to_update_version_to == 0 )
			{
				VersionUpGameSettingToVersion_1( need_to_update_version_to );
				++need_to_update_version_to;
			}
			
			if( need_to_update_version_to == 1 )
			{
				UserDataManager.instance.user_game_setting.version = 2;
			}
		}
	}
}
