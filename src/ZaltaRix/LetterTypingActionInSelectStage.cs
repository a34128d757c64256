using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	/// <summary>
	/// The stage-info update that the stage select menu holds back until the letter typing is done.
	/// </summary>
	public delegate void LetterTypingActionInSelectStage(TableStage table_stage, StageData stage_data);
} // namespace ZaltaRix
