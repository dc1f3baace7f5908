/*
 * Always returns a new MockPersistedDatabase, so each caller gets its own stored data, after
 * passing a notice to GameBackendService.LogMock.
 */
using System;

using BrataRen.Framework.Services.GameBackend.Persistency.Mock;

namespace BrataRen.Framework.Services.GameBackend.Persistency
{
	public static class PersistedDatabaseFactory
	{
		public static IPersistedDatabase GetDatabaseAdapter(String type = null)
		{
			GameBackendService.LogMock ("[PersistedDatabaseFactory] Using the mock adapter for the persisted database.");

			return new MockPersistedDatabase ();
		}
	}
}
