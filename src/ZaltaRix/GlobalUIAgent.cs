/*
 * Declares plain data classes whose public fields mirror rows of league, stage, item, player,
 * trainer, doctor, reward, mission and purchase tables. Each has a parameterless constructor. The
 * few constructors with arguments set only the named fields, and the league and stage ones also
 * fill icon_name through RefreshMember.
 */
using UnityEngine;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;
using Syrorex.Common;

namespace ZaltaRix
{
    /// <summary>
    /// League row; its argument constructor derives icon_name from league_id, so league 3 gets
    /// "icon_league_3".
    /// </summary>
    public class TempTableLeague
    {
        public int league_id = 0;
        public string league_name;
        public string icon_name;
        public int sort_index = 0;

        public TempTableLeague()
        {
        }

        public TempTableLeague(int _league_id, string _league_name)
        {
            this.league_id = _league_id;
            this.league_name = _league_name;

            RefreshMember();
        }

        /// <summary>
        /// icon_name is set only here, so changing league_id later leaves it naming the old league.
        /// </summary>
        private void RefreshMember()
        {
            icon_name = string.Format("icon_league_{0}", league_id);
        }
    }

    /// <summary>
    /// Stage row; the argument constructor sets id, name and league, and gives every stage the same
    /// fixed icon name.
    /// </summary>
    public class TempTableStage
    {
        public int stage_id = 0;
        public string stage_name;
        public int league_id = 0;
        public string icon_name;
        public int sort_index = 0;
        public int next_stage = 0;
        public int time_condition = 0;
        public int winning_point = 0;
        public int reward_id = 0;

        public TempTableStage()
        {
        }

        public TempTableStage(int _stage_id, string _stage_name, int _league_id)
        {
            this.stage_id = _stage_id;
            this.stage_name = _stage_name;
            this.league_id = _league_id;

            RefreshMember();
        }

        private void RefreshMember()
        {
            icon_name = "icon_stage_nomal";
        }
    }

    /// <summary>
    /// Item row; the two-argument constructor sets only item_id and item_name, leaving the other
    /// strings null and the numbers zero.
    /// </summary>
    public class TempTableItem
    {
        public int item_id;
        public string item_name;
        public string icon_name;
        public int price;
        public int sort_index;
        public int item_type;
        public string item_explanation;

        public TempTableItem()
        {
        }

        public TempTableItem(int _item_id, string _item_name)
        {
            this.item_id = _item_id;
            this.item_name = _item_name;
        }
    }

    /// <summary>
    /// Values of a one-use item, filled field by field, since its only constructor takes no
    /// arguments.
    /// </summary>
    public class TempTableItemDisposableItem
    {
        public int item_id;
        public int hp_added_at_start;
        public int shooting_power_up;
        public int game_time_up;
        public int pilsal_gauge_up;
        public float start_effect_duration;
        public bool pilsal_gauge_max;
        public bool change_automatic;

        public TempTableItemDisposableItem()
        {
        }
    }

    /// <summary>
    /// Field-player row; the int constructor sets only char_id, so the stats start at zero or false
    /// and the name strings at null.
    /// </summary>
    public class TempTableFieldPlayer
    {
        public int char_id;
        public string char_name;
        public string char_image_name;
        public string char_model_name;
        public string char_explanation;
        public int sort_index;

        public int rank;
        public int hp;
        public float shooting_power;
        public float shooting_range;
        public float speed;
        public int pilsal_gauge_up;
        public float item_effect_duration_up;
        public bool magnet_on_jumping;
        public bool double_jump_dash;
        public bool double_jump;
        public string hit_animation_name;
        public string double_jump_animation_name;
        public int price;
        public int stage_limit;

        public TempTableFieldPlayer()
        {
        }

        public TempTableFieldPlayer(int _char_id)
        {
            this.char_id = _char_id;
        }
    }

    /// <summary>
    /// Trainer row with bonus values, a description and a price; no constructor sets any field.
    /// </summary>
    public class TempTableTrainer
    {
        public int trainer_id;
        public string name;
        public string image_name;
        public float attack_time_up;
        public float invincible_time_up;
        public float shoooting_range_up;
        public float speed_up;
        public string trainer_explanation;
        public int price;

        public TempTableTrainer()
        {
        }
    }

    /// <summary>
    /// One trainer level with its upgrade cost.
    /// </summary>
    public class TempTableTraninerLevel
    {
        public int trainer_level_id;
        public int level;
        public int upgrade_cost;

        public TempTableTraninerLevel()
        {
        }
    }

    /// <summary>
    /// Team-doctor row with four bool ability flags, a description and a price.
    /// </summary>
    public class TempTableTeamDoctor
    {
        public int doctor_id;
        public string name;
        public string image_name;
        public bool shield_creation;
        public bool hp_recovery_up;
        public bool hp_up_when_goal_in;
        public bool resurrection;
        public string doctor_explanation;
        public int price;

        public TempTableTeamDoctor()
        {
        }
    }

    /// <summary>
    /// Links a stage_reward_id to one item id and its quantity.
    /// </summary>
    public class TempTableStageReward
    {
        public int stage_reward_id;
        public int reward_item_id;
        public int reward_quantity;

        public TempTableStageReward()
        {
        }
    }

    /// <summary>
    /// Mission row with type, follow-on id, texts and one item reward.
    /// </summary>
    public class TempTableMission
    {
        public int mission_id;
        public int mission_type;
        public int next_mission_id;
        public string mission_name;
        public string mission_context;
        public int reward_item_id;
        public int reward_quantity;

        public TempTableMission()
        {
        }
    }

    /// <summary>
    /// Store purchase entry holding a shop item, amount, bonus and two prices as separate ints.
    /// </summary>
    public class TempTableGooglePurchase
    {
        public int google_purchase_id;
        public string name;
        public int sort_index;
        public int shop_item_id;
        public int shop_item_amount;
        public int shop_item_bonus;
        public int price_kor;
        public int price_dollar;
        public string icon_name;

        public TempTableGooglePurchase()
        {
        }
    }
}
