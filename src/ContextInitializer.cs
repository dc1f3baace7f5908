/*
 * Registers startup data in four named contexts, each through its own ContextBuilder chain that
 * creates a builder, opens a context, puts key-value entries and closes it. StoreFactory.LoadAll
 * runs inside Initialize, so its cost falls on this call.
 */
using UnityEngine;
using BrataRen.Framework.Context;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Services.Store;

public static class ContextInitializer
{

	public static void Initialize() 
	{
		ContextBuilder
			.Create()
				.BeginContext(AnalyticsServiceConstants.CONTEXT_NAME)
				.PutData(AnalyticsServiceConstants.ENVIRONMENT, Environment.Sandbox)
				.PutData(AnalyticsServiceConstants.APPLICATION_ID, "YOUR_ANALYTICS_APPLICATION_ID")
				.EndContext();
		ContextBuilder
			.Create()
				.BeginContext("game_context")
				.PutData("store_data", StoreFactory.LoadAll())
				.EndContext();

		// This is the only entry that passes a third argument to PutData.
		ContextBuilder
			.Create()
				.BeginContext("Context_GameBackend")
				.PutData("ctx/data/enableLiveEvents", true, true)
				.EndContext();

        ContextBuilder
            .Create()
            .BeginContext("FacebookAdapterService")
                .PutData("FacebookDetailedProfileFlag", true)
            .EndContext();
    }

}
