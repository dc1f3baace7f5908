/*
 * Returns the whole seconds elapsed since the Unix epoch in UTC, dropping any fraction.
 */
using System;

namespace BrataRen.Framework
{
	public static class TimeUtils
	{
 		private static readonly DateTime unixstart = new DateTime(1970,1,1);
		public static long GetTime() {
			return (long)DateTime.UtcNow.Subtract(unixstart).TotalSeconds;
		}
	}
}
