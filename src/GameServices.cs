/*
 * Builds the game's service registry and offers typed accessors to it. Initialize runs
 * ContextInitializer, creates one instance per service, boots ServiceLocator with a dictionary
 * keyed by the types the getters later request, and only then wires services to one another
 * through those getters. Each getter is a one-line lookup by the same key it was registered under.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.Advertising;
using BrataRen.Framework.Services.AudioService;
using System.Collections.Generic;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Services.UserService;

using WelneVia;
using BrataRen.Framework.Services.StoreSystem;
using StoreInfo = BrataRen.Framework.Services.StoreSystem.StoreInfo;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Bounzy;

public static class GameServices
{
    /// <summary>
    /// Build the Services Dictionary and initialize Service Locator
    /// </summary>
	public static void Initialize(){
        ContextInitializer.Initialize();

        // The data store and user service are created first because the user provider is linked to
        // the data store before the registry exists.
        IDataStore dataProvider = new DatabaseService();
        IUserService userProvider = new UserProvider();        
        string userID = ((UserProvider)userProvider).GetUserID();

        userProvider.RegisterProvider(dataProvider);

        // Keys are interface types, except ChestService, which is keyed by its concrete class. A
        // repeated key makes the collection initializer throw ArgumentException, so each type maps
        // to a single instance. The data store is cast to IProvider because the dictionary holds
        // providers, and that cast throws InvalidCastException if the service does not implement
        // it.
        Dictionary<System.Type, IProvider> serviceDictionary = new Dictionary<System.Type, IProvider>() 
        { 
            {typeof(IDataStore), (IProvider)dataProvider },
			{typeof(IUserService), userProvider },
            {typeof(IAnalytics), new AnalyticsService() },
            { typeof(IMusicAudio), new AudioProvider() },
            { typeof(INotification), new NotificationProvider() },
            {typeof(IStore), new MockStoreProvider(new StoreConfig()) },
            {typeof(IAdvertising), new DKADAdapter() },

            {typeof(ChestService), new ChestService() },
			{typeof(IAdProvider), new AdService() },
            {typeof(ITournamentService), new TournamentService() },
            {typeof(IFacebookService), new MockFacebookService() },
            {typeof(IFacebook), new MockFacebookAdapterService(MockFacebookService.FACEBOOK_PERMISSIONS) },
            {typeof(IGameBackendService), new GameBackendService() },
            {typeof(ILiveEventService), new LiveEventService() },
            {typeof(IReviewRequestService), new ReviewRequestService() }
        };

		// The cross-service wiring comes after Boot because it resolves services through the
		// locator: ads receive analytics, the user service receives the data store again, and
		// notifications are initialized last.
		ServiceLocator.Boot(serviceDictionary);
		GetAds().RegisterProvider(GetAnalytics());
        GetUserService().RegisterProvider(GetDB());
        GetNotifications().Init();
	}

	/// <summary>
	/// Each getter requests the same type used as a key in Initialize, so renaming a key there
	/// means changing the matching getter.
	/// </summary>
	public static IDataStore GetDB (){
		return ServiceLocator.Instance.GetService<IDataStore>();
	}

	public static IMusicAudio GetAudioService (){
		return ServiceLocator.Instance.GetService<IMusicAudio>();
	}

	public static IUserService GetUserService (){
		return ServiceLocator.Instance.GetService<IUserService>();
	}
	public static IAnalytics GetAnalytics(){
		return ServiceLocator.Instance.GetService<IAnalytics>();
	}

	public static INotification GetNotifications() {
		return ServiceLocator.Instance.GetService<INotification>();
	}

	public static ChestService GetChestService(){
		return ServiceLocator.Instance.GetService<ChestService>();
	}
	public static IStore GetStore(){
		return ServiceLocator.Instance.GetService<IStore>();
	}

	public static IAdvertising GetAds ()
	{
		return ServiceLocator.Instance.GetService<IAdvertising>();
	}

	public static IAdProvider GetAdManager ()
	{
		return ServiceLocator.Instance.GetService<IAdProvider>();
	}

    public static IGameBackendService GetBackendService ()
    {
        return ServiceLocator.Instance.GetService<IGameBackendService>();
    }

    public static ITournamentService GetTournamentService()
    {
        return ServiceLocator.Instance.GetService<ITournamentService>();
    }

    public static IFacebookService GetFacebookService()
    {
        return ServiceLocator.Instance.GetService<IFacebookService>();
    }

    public static IFacebook GetFacebookAdapter()
    {
        return ServiceLocator.Instance.GetService<IFacebook>();
    }

    public static ILiveEventService GetLiveEventService()
    {
        return ServiceLocator.Instance.GetService<ILiveEventService>();
    }

    public static IReviewRequestService GetReviewRequestService()
    {
        return ServiceLocator.Instance.GetService<IReviewRequestService>();
    }
}
