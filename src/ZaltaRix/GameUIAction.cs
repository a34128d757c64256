// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Actions raised from the UI, mostly named for the clicked control; Invalid at zero marks an
    /// unset value.
    /// </summary>
    public enum GameUIAction
    {
        Invalid,
        ClickLeaderboard,
        ClickAchievement,
        ClickMailbox,
        ClickOption,
        ClickChargeAP,
        ClickChargeGold,
        ClickSelectTeamDoctor,
        ClickEnterLeagueGame,
        ClickEnterMission,
        ClickEnterLockerRoom,
        ClickItem,
        /// <summary>
        /// The two ad-coin members tell the same request apart by where it came from: the lobby or
        /// the game-ready screen.
        /// </summary>
        ClickAdsCoinFromLobby,
        ClickAdsCoinFromGameReady,
    } // enum GameUIAction
} // namespace ZaltaRix
