// ====================================================================== normal
namespace ZaltaRix
{
    /// <summary>
    /// Screens of the game; Invalid is zero, the default for an unassigned value.
    /// </summary>
    public enum GameView
    {
        Invalid,
        Title,
        Lobby,
        ManagePlayer,
        SelectTeamDoctor,
        SelectLeague,
        SelectStage,
        LockerRoom,
        PlayGame,
        /// <summary>
        /// These InLockerRoom members give the locker-room path its own values, apart from
        /// ManagePlayer and SelectTeamDoctor.
        /// </summary>
        ManagePlayerInLockerRoom,
        SelectTeamDoctorInLockerRoom,
    } // enum GameView
} // namespace ZaltaRix
