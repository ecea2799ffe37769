// Stand-in for Unity: the Social API (the active social platform and its signed-in user).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser sNoUser = new SignedOutUser();

		public static ISocialPlatform Active { get; set; }

		/// <summary>The active platform's user; with no platform, a user who stays signed out.</summary>
		public static ILocalUser localUser { get { return Active != null ? Active.localUser : sNoUser; } }

		private class SignedOutUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
	}
}
