/*
 * Connects the Soomla profile service's Twitter login, logout and status-post events to a set of
 * UI panels. Each event handler only writes a numeric code under the PlayerPrefs key
 * "Twitterstatus". Update polls that key every frame, calls the matching Co* method to switch
 * panels and writes 0 back, so panel changes happen inside Update rather than inside the
 * callbacks. Button methods open the login or tweet panel, start a login, post a fixed status, log
 * out or hide every panel.
 */
using UnityEngine;

namespace Soomla.Profile.Example {
	public class IniProfile : MonoBehaviour {

		/// <summary>
		/// Only onSoomlaProfileInitialized sets this flag, so every Start before that callback
		/// subscribes the handlers again and calls Initialize again.
		/// </summary>
		public static bool InitializedProfile = false;
	
	    // Use this for initialization
	    void Start () {
			// Clears any code left from an earlier scene or session, since PlayerPrefs outlives
			// this object.
			PlayerPrefs.SetInt("Twitterstatus",0);
			if(!InitializedProfile){
				ProfileEvents.OnUserRatingEvent += onUserRatingEvent;
				ProfileEvents.OnLoginStarted += onLoginStarted;
				ProfileEvents.OnLoginFinished += onLoginFinished;
				ProfileEvents.OnLoginCancelled += onLoginCancelled;
				ProfileEvents.OnLoginFailed += onLoginFailed;
				ProfileEvents.OnLogoutStarted += onLogoutStarted;
				ProfileEvents.OnLogoutFinished += onLogoutFinished;
				ProfileEvents.OnLogoutFailed += onLogoutFailed;
				ProfileEvents.OnSocialActionStarted += onSocialActionStarted;
				ProfileEvents.OnSocialActionFinished += onSocialActionFinished;
				ProfileEvents.OnSocialActionCancelled += onSocialActionCancelled;
				ProfileEvents.OnSocialActionFailed += onSocialActionFailed;

                ProfileEvents.OnSoomlaProfileInitialized += onSoomlaProfileInitialized;
				SoomlaProfile.Initialize();
			}
	    }

        public GameObject LoginPanel;
        public GameObject TweetPanel;
        public GameObject ErrorPanel;
        public GameObject CompletedPanel;
		public GameObject LogoutTwitterFailed;
		public GameObject LogoutTwitterFinished;
		public GameObject TwitterAlreadyShared;
	
		// Update is called once per frame
	    public void Update () {

			// The codes are 1 login finished, 2 login cancelled, 3 login failed, 4 logout
			// finished, 5 logout failed, 6 post finished, 7 post cancelled (routed to the
			// already-shared panel) and 8 post failed. Each handled code is reset to 0 right after
			// its panel switch, so later checks in the same frame see 0 and at most one runs.
			if(PlayerPrefs.GetInt("Twitterstatus")==1){
		    	CoLoginFinished();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}
	    	
		    if(PlayerPrefs.GetInt("Twitterstatus")==2){
		    	CoLoginCancelled();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}
	    	
		    if(PlayerPrefs.GetInt("Twitterstatus")==3){
		    	CoLoginFailed();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}

			if(PlayerPrefs.GetInt("Twitterstatus")==4){
				CoLogoutFinished();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}
			
			if(PlayerPrefs.GetInt("Twitterstatus")==5){
				CoLogoutFailed();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}
	    	
		    if(PlayerPrefs.GetInt("Twitterstatus")==6){
		    	CoSocialActionFinished();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}
	    	
		    if(PlayerPrefs.GetInt("Twitterstatus")==7){
		    	CoTwitterAlreadyShared();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}

			if(PlayerPrefs.GetInt("Twitterstatus")==8){
				CoSocialActionFailed();
				PlayerPrefs.SetInt("Twitterstatus",0);
			}

	    }

		public void onSoomlaProfileInitialized(){ 
			Debug.Log ("Profile INITIALIZED CORRECTLY");
			InitializedProfile = true;
		}

		public void RateTheApp(){
			SoomlaProfile.OpenAppRatingPage ();
			Debug.Log ("RATING THE APP");
		}

		public void TwitterButton(){
			// When not logged in, the login panel is shown; when logged in, the tweet panel is
			// shown. Either way the error and completed panels are hidden.
			if(SoomlaProfile.IsLoggedIn (Provider.TWITTER)==false){
				LoginPanel.SetActive (true);
				TweetPanel.SetActive (false);
				ErrorPanel.SetActive (false);
				CompletedPanel.SetActive (false);
				Debug.Log ("Logger in: TWITTER");
			}
			else if(SoomlaProfile.IsLoggedIn (Provider.TWITTER) == true){
				TweetPanel.SetActive (true);
				LoginPanel.SetActive (false);
				ErrorPanel.SetActive (false);
				CompletedPanel.SetActive (false);
				Debug.Log ("UPDATE STATUS: TWITTER");
			}
		}

		public void LogOut(){
			SoomlaProfile.Logout (Provider.TWITTER);
			Debug.Log ("Login Out from: Twitter");
		}

		/// <summary>
		/// The rating and started handlers only log. The remaining handlers store a code for
		/// Update; for example, a finished login stores 1 and the next frame opens the tweet panel.
		/// </summary>
		public void onUserRatingEvent(){
			Debug.Log ("USER RATING EVENT");
		}
		
		public void onLoginStarted(Provider provider, string payload){
			Debug.Log ("LOGIN STARTED");
		}
		public void onLoginFinished(UserProfile userProfileJson, string payload) {
			PlayerPrefs.SetInt("Twitterstatus",1);
			Debug.Log ("LOGIN FINISHED");
		}
		public void onLoginCancelled(Provider provider, string payload) {
			PlayerPrefs.SetInt("Twitterstatus",2);
			Debug.Log ("LOGIN CANCELLED");
		}
		public void onLoginFailed(Provider provider, string message, string payload) {
			PlayerPrefs.SetInt("Twitterstatus",3);
			Debug.Log ("LOGIN FAILED");
		}

		public void onLogoutStarted(Provider provider){
			Debug.Log ("LOGOUT STARTED");

		}
		public void onLogoutFinished(Provider provider){
			PlayerPrefs.SetInt ("Twitterstatus", 4);
			Debug.Log ("LOGOUT FINISHED");
		}

		public void onLogoutFailed(Provider provider, string payload){
			PlayerPrefs.SetInt ("Twitterstatus", 5);
			Debug.Log ("LOGOUT FAILED");
		}

		public void onSocialActionStarted(Provider provider, SocialActionType action, string payload){
			Debug.Log ("SOCIAL ACTION STARTED");

		}
		public void onSocialActionFinished(Provider provider, SocialActionType action, string payload){
			PlayerPrefs.SetInt("Twitterstatus",6);
			Debug.Log ("SOCIAL ACTION FINISHED!");

		}
		public void onSocialActionCancelled(Provider provider, SocialActionType action, string payload){

			PlayerPrefs.SetInt("Twitterstatus",7);
			Debug.Log ("SOCIAL ACTION CANCELLED!");
		}

		public void onSocialActionFailed(Provider provider, SocialActionType action, string message, string payload){
			PlayerPrefs.SetInt("Twitterstatus",8);
			Debug.Log ("SOCIAL ACTION FAILED!");
		}

		/// <summary>
		/// Hides all seven panels, including the two logout messages that the Co* methods, apart
		/// from the two logout ones, never touch.
		/// </summary>
		public void CancelButton(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			CompletedPanel.SetActive (false);
			LogoutTwitterFailed.SetActive(false);
            LogoutTwitterFinished.SetActive(false);
			TwitterAlreadyShared.SetActive(false);
		}

		public void LoginButton(){
			// Starts a Twitter login with both extra arguments null. The outcome arrives later
			// through the login handlers as code 1, 2 or 3.
			SoomlaProfile.Login (Provider.TWITTER, null, null);
		}

		public void ShareButton(){
			// Posts a fixed status text. The result comes back through the social action handlers
			// as code 6, 7 or 8.
			SoomlaProfile.UpdateStatus (Provider.TWITTER, "I love playing this new game called #SpunkyBall. It's a new kind of platformer, where you have to switch colors! http://play.google.com/store/apps/details?id=com.eltelix.spunkyball", null, null);
		}

		/// <summary>
		/// Shows the logout-finished message and hides the share and login panels, leaving the
		/// logout-failed message as it is.
		/// </summary>
		public void CoLogoutFinished(){
			LogoutTwitterFinished.SetActive(true);
			TwitterAlreadyShared.SetActive (false);
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}
		
		/// <summary>
		/// Same as CoLogoutFinished for the failed case, leaving the logout-finished message as it
		/// is.
		/// </summary>
		public void CoLogoutFailed(){
			LogoutTwitterFailed.SetActive(true);
			TwitterAlreadyShared.SetActive (false);
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}

		public void CoTwitterAlreadyShared(){
			TwitterAlreadyShared.SetActive (true);
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			CompletedPanel.SetActive (false);
		}
		
		/// <summary>
		/// Each Co* method activates one panel and deactivates the other share, login, error and
		/// completed panels. A finished login opens the tweet panel so the user can post next.
		/// </summary>
		public void CoLoginFinished(){
			TweetPanel.SetActive (true);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}

		public void CoLoginCancelled(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			TwitterAlreadyShared.SetActive (false);
			ErrorPanel.SetActive (true);
			CompletedPanel.SetActive (false);
		}

		public void CoLoginFailed(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (true);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}

		public void CoSocialActionFinished(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (false);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (true);
		}
		
		public void CoSocialActionCancelled(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (true);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}
		
		public void CoSocialActionFailed(){
			TweetPanel.SetActive (false);
			LoginPanel.SetActive (false);
			ErrorPanel.SetActive (true);
			TwitterAlreadyShared.SetActive (false);
			CompletedPanel.SetActive (false);
		}

	}

}
