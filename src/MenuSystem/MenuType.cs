/*
 * The menus and popups that PresentMenu can be asked to show.
 */
namespace MenuSystem {
    /// <summary>
    /// Values are implicit and sequential (Main 0, InGame 1, Pause 2), so inserting a name mid-list
    /// shifts every later number wherever a numeric value is stored or compared.
    /// </summary>
    public enum MenuType {
        Main,
        InGame,
        Pause,
        Store,
        Forge,
        Barracks,
        StageCompleted,
        StageFailed,
        Wall,
        Generic,
        Settings,
        Tutorial,
        PurchaseSuccess,
        PurchaseFailed,
        LowLevel,
        Credits,
        LevelUp,
        MaxLevel,
        TryAgain,
        Entrance,
        InGamePurchaseFailed,
        MagicWell,
        HeroInfo,
        StageFailedChestGained,
        ChestPopUp,
        ChestOpenPopUp,
        StagePassed,
        MagicWellLock,
        LanguagePopUp,
        
        // tournament store
        TournamentInfoPopup,
        TournamentPopup,
        NameChangePopup,
        BadgeGainPopup,
        NoConnectionPopup,
        TournamentSummary,
        
        // Facebook system
        FacebookLogin,
        FacebookConnecting,
        FacebookConnectionFailed,
        FacebookLogout,
        FacebookFriendList,
        Share,
        
        GiftChestOpenPopUp,
        
        SagaMap,
        EventUpcomingPopup,
        EventStartedPopup,
        EventMap,
        HatSelectPopup,
        EventStageCompleted,
        EventInGame,
        EventPauseMenu,
        ByTili,
        tiliPanel,
        SaleStore,
        Sign,
        SaleStorePro
        
        
    }
}
