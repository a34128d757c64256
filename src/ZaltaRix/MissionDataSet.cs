using System.Collections.Generic;

using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	/// <summary>
	/// The stages of one daily mission and the item given for clearing it.
	/// </summary>
	public class MissionDataSet
	{
		public List<TableStage> list_stage_data;
		public int reward_item_id;
	} // class MissionDataSet
} // namespace ZaltaRix
