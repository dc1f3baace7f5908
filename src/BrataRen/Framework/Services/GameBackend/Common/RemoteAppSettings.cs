/*
 * Holds an app's current version, a force-update flag and extra string settings keyed by name.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Common
{
	public class RemoteAppSettings
	{
		public String CurrentVersion;
		public Boolean ForceUpdate;

		public Dictionary<String,String> DataMap;
	}
}
