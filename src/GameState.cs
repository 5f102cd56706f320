namespace LittleRacers
{
    /// <summary>
    /// Screens and phases of the game; values up to Purchase count from 0.
    /// </summary>
    enum GameState
    {
        MainMenu,
        Loading,
        Playing,
        PlayerSelect,
        TrackSelect,
        CarSelect,
        Settings,
        HowToPlay_Begin,
        HowToPlay_Cars,
        HowToPlay_Race,
        HowToPlay_Tips,
        Credits,
        Scores,
        LoadConfig,
        Credits2,
        Purchase,
        /// <summary>
        /// Explicitly 17 so the values from here on are fixed, skipping 16; reordering
        /// entries before it does not shift them, but reordering after it does.
        /// </summary>
        SplashScreen1 = 17,
        Records,
        HelpOptions,
        StartChampionship,
        ChampionshipScores,
        HowToPlay_Tips2,
        HowToPlay_Championship,
        SplashScreen2,
        MultiplayerModeSelect,
        MultiplayerHost,
        MultiplayerFind,
        MultiplayerQuickjoin,
        MultiplayerTypeSelect,
        Lobby,
        MultiplayerJoinInvited,
        CriticalError, 
        HowToPlay_Attributes,
        Tips,
        /// <summary>
        /// Fixed at 100, apart from the sequential values.
        /// </summary>
        Finished = 100,
    }
}
