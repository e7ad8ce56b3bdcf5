// Stand-in for the Soomla profile and its Twitter sign-in service: no network, the login always succeeds.
using System;

namespace Soomla.Profile
{
	public enum Provider
	{
		TWITTER
	}

	public enum SocialActionType
	{
		UPDATE_STATUS
	}

	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;
	}

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate { };
		public static Action OnUserRatingEvent = delegate { };
		public static Action<Provider, string> OnLoginStarted = delegate { };
		public static Action<UserProfile, string> OnLoginFinished = delegate { };
		public static Action<Provider, string> OnLoginCancelled = delegate { };
		public static Action<Provider, string, string> OnLoginFailed = delegate { };
		public static Action<Provider> OnLogoutStarted = delegate { };
		public static Action<Provider> OnLogoutFinished = delegate { };
		public static Action<Provider, string> OnLogoutFailed = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionStarted = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionFinished = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionCancelled = delegate { };
		public static Action<Provider, SocialActionType, string, string> OnSocialActionFailed = delegate { };
	}

	public static class SoomlaProfile
	{
		static bool loggedIn;

		public static void Initialize()
		{
			ProfileEvents.OnSoomlaProfileInitialized();
		}

		public static bool IsLoggedIn(Provider provider)
		{
			// The provider is ignored and one flag answers for every provider, unlike Soomla,
			// which tracks login per provider.
			return loggedIn;
		}

		public static void Login(Provider provider, string payload, object reward)
		{
			ProfileEvents.OnLoginStarted(provider, payload);
			loggedIn = true;
			// Both login events fire before Login returns, with a fixed profile id, where Soomla
			// reports the finish only after the provider answers.
			ProfileEvents.OnLoginFinished(new UserProfile { Provider = provider, ProfileId = "player" }, payload);
		}

		public static void Logout(Provider provider)
		{
			ProfileEvents.OnLogoutStarted(provider);
			loggedIn = false;
			ProfileEvents.OnLogoutFinished(provider);
		}

		public static void UpdateStatus(Provider provider, string status, string payload, object reward)
		{
			if (!loggedIn)
			{
				ProfileEvents.OnSocialActionFailed(provider, SocialActionType.UPDATE_STATUS, "Not logged in", payload);
				return;
			}
			ProfileEvents.OnSocialActionStarted(provider, SocialActionType.UPDATE_STATUS, payload);
			ProfileEvents.OnSocialActionFinished(provider, SocialActionType.UPDATE_STATUS, payload);
		}

		public static void OpenAppRatingPage()
		{
			ProfileEvents.OnUserRatingEvent();
		}
	}
}
