// ====================================================================== normal

namespace ZaltaRix
{
    /// <summary>
    /// Each menu or popup the UI can open; Invalid sits at zero, so a default value names no menu.
    /// </summary>
    public enum MenuType
    {
        Invalid,
        Menu_Title,
        Menu_Lobby,
        Menu_HudOutGame,
        Menu_SelectLeague,
        Menu_SelectStage,
        Menu_GameReady,
        Menu_PlayerManagement,
        Menu_TrainerManagement,
        Menu_TeamDoctorManagement,
        Menu_Shop,
        Menu_MailBox,
        Menu_Mission,
        Menu_Setting,
        Menu_SelectTempMissionStage,
        Menu_SelectCustomMission,
        Menu_DailyMission,
        /// <summary>
        /// Results are split by mode: the normal game, custom missions and daily missions each have
        /// their own result menu.
        /// </summary>
        Menu_GameResult,
        Menu_GameResultCustomMission,
        Menu_GameResultDailyMission,
        /// <summary>
        /// Members from here to Menu_PausePanel are small dialogs and panels rather than full
        /// screens.
        /// </summary>
        Menu_MsgBox,
        Menu_BuyTeamMember,
        Menu_SuccessBuyingFromShop,
        Menu_TrainerLevelUp,
        Menu_GoldExchange,
        Menu_AskPanel,
        Menu_ShowAdAsk,
        Menu_RewardShowingAds,
        Menu_PausePanel,

        #region 신규
        /// <summary>
        /// Numbering continues after Menu_PausePanel, so earlier values stay fixed as long as new
        /// menus are added at the end of the enum.
        /// </summary>
        Menu_FirstSalePopup,
        Menu_EventPromotionPopup,
        Menu_AutosaveSelection,
        Menu_LoadAutoSaveData,
        Menu_UnlockPanel,
        Menu_EndLeasePlayerFree,
        Menu_LogInReward,
        Menu_MissionProgress,
        Menu_MissionReward,
        Menu_CouponEvent,
        Menu_AskBuyPackage,
        Menu_TeamDoctor_Guide,
        Menu_TeamDoctor_Bottom,
        #endregion
    } // enum MenuType
} // namespace ZaltaRix
