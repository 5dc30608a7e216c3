/*
 * Shows the Google Play Games achievements screen and unlocks any one of 21 achievements through
 * static calls. Activate must run first so that the Unity Social calls used here go to Play Games.
 * Every other public method takes the same path. It returns at once if a sign-in is already
 * pending. It signs the local user in when needed, then either opens the achievements screen or
 * reports full progress for one id. The static mWaitingForAuth flag is shared by all of them, so
 * one pending sign-in blocks every method until its callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

/// <summary>
/// All members are static and there is no per-instance state, so callers use the class name
/// directly and never need an instance.
/// </summary>
public class AchievementHandler {

	//Achievemnts on Google play
	public static string Achievemnt1 = "YOUR_ACHIEVEMENT_ID_1";
	/// <summary>
	/// These fields are public, static and not readonly. An id assigned from elsewhere before an
	/// unlock call is the one that call reports. Achievemnt1 above pairs with
	/// UnlockFirstAchievement, and each later field pairs with the Unlock method of the same
	/// number, down to Achievemnt21 and UnlockTwentyFirstthAchievement.
	/// </summary>
	public static string Achievemnt2 = "YOUR_ACHIEVEMENT_ID_2";
	public static string Achievemnt3 = "YOUR_ACHIEVEMENT_ID_3";
	public static string Achievemnt4 = "YOUR_ACHIEVEMENT_ID_4";
	public static string Achievemnt5 = "YOUR_ACHIEVEMENT_ID_5";
	public static string Achievemnt6 = "YOUR_ACHIEVEMENT_ID_6";
	public static string Achievemnt7 = "YOUR_ACHIEVEMENT_ID_7";
	public static string Achievemnt8 = "YOUR_ACHIEVEMENT_ID_8";
	public static string Achievemnt9 = "YOUR_ACHIEVEMENT_ID_9";
	public static string Achievemnt10 = "YOUR_ACHIEVEMENT_ID_10";
	public static string Achievemnt11 = "YOUR_ACHIEVEMENT_ID_11";
	public static string Achievemnt12 = "YOUR_ACHIEVEMENT_ID_12";
	public static string Achievemnt13 = "YOUR_ACHIEVEMENT_ID_13";
	public static string Achievemnt14 = "YOUR_ACHIEVEMENT_ID_14";
	public static string Achievemnt15 = "YOUR_ACHIEVEMENT_ID_15";
	public static string Achievemnt16 = "YOUR_ACHIEVEMENT_ID_16";
	public static string Achievemnt17 = "YOUR_ACHIEVEMENT_ID_17";
	public static string Achievemnt18 = "YOUR_ACHIEVEMENT_ID_18";
	public static string Achievemnt19 = "YOUR_ACHIEVEMENT_ID_19";
	public static string Achievemnt20 = "YOUR_ACHIEVEMENT_ID_20";
	public static string Achievemnt21 = "YOUR_ACHIEVEMENT_ID_21";

	/// <summary>
	/// Set just before Authenticate starts and cleared first thing in its callback. While it is
	/// true, ShowAchievements and every Unlock method return without doing anything. A request made
	/// during a pending sign-in is dropped, not queued, and must be made again after the sign-in
	/// finishes.
	/// </summary>
	private static bool mWaitingForAuth = false;

	/// <summary>
	/// Empty constructor; creating an instance changes nothing because all state is static.
	/// </summary>
	public AchievementHandler() { }

	/// <summary>
	/// Call once at startup before any other method here. After PlayGamesPlatform.Activate,
	/// Social.localUser and Social.ReportProgress are served by Play Games instead of Unity's
	/// default social platform.
	/// </summary>
	public static void Activate () {
		PlayGamesPlatform.Activate();
	}

	public static void ShowAchievements (){
		// Prevents a second sign-in from starting while one is in flight; this call is ignored and
		// the screen does not open for it.
		if(mWaitingForAuth)
			return;
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			// The flag is raised before Authenticate, so any call that arrives before the callback
			// sees the pending sign-in and returns.
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				// Cleared before the result is checked, so a failed sign-in still lets the next
				// call try again.
				mWaitingForAuth = false;
				if(success){
					// Reached only after a successful sign-in; on failure nothing is shown and the
					// user must ask again.
					PlayGamesPlatform.Instance.ShowAchievementsUI();
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Debug.Log ("User is Authenticated. Show Achievement");
			// Already signed in, so the screen opens directly without another authentication round
			// trip.
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
	}

	/// <summary>
	/// Same flow as ShowAchievements, but it ends in Social.ReportProgress for Achievemnt1 instead
	/// of opening the screen.
	/// </summary>
	public static void UnlockFirstAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					// A progress of 100.0f reports the achievement as fully completed. The
					// callback only logs, and it appends status so the log shows whether the
					// report was accepted.
					Social.ReportProgress(Achievemnt1, 100.0f, (bool status)=> {
						Debug.Log("Achievement one completed."+status);
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			// Signed-in path: reports straight away. Only the other branch must wait, because its
			// report can run only inside the authentication callback.
			Social.ReportProgress(Achievemnt1, 100.0f, (bool status)=> {
				Debug.Log("Achievement one completed."+status);
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt2. Like the first method, its log line appends the callback's status.
	/// </summary>
	public static void UnlockSecondAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					// Runs inside the authentication callback, after mWaitingForAuth is already
					// false, so another call made during this report is not blocked.
					Social.ReportProgress(Achievemnt2, 100.0f, (bool status)=> {
						Debug.Log("Achievement second completed."+status);
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt2, 100.0f, (bool status)=> {
				Debug.Log("Achievement second completed."+status);
			});
		}
	}

	/// <summary>
	/// From this method on, the completion callbacks log a fixed message without the status value.
	/// Their log line reads the same whether or not the report was accepted.
	/// </summary>
	public static void UnlockThirdAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					// Only this success branch reports Achievemnt3; a failed sign-in logs and
					// leaves the achievement untouched.
					Social.ReportProgress(Achievemnt3, 100.0f, (bool status)=> {
						Debug.Log("Achievement three completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt3, 100.0f, (bool status)=> {
				Debug.Log("Achievement three completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt4 at 100.0f after the shared authentication check.
	/// </summary>
	public static void UnlockFourthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			// While this sign-in is pending, calls to any other Unlock method or to
			// ShowAchievements return at once and are not replayed later.
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt4, 100.0f, (bool status)=> {
						Debug.Log("Achievement four completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt4, 100.0f, (bool status)=> {
				Debug.Log("Achievement four completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt5. Calling it again for an achievement already reported sends another
	/// 100.0f report; nothing here remembers earlier unlocks.
	/// </summary>
	public static void UnlockFifthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt5, 100.0f, (bool status)=> {
						Debug.Log("Achievement five completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt5, 100.0f, (bool status)=> {
				Debug.Log("Achievement five completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt6 using the same guard, sign-in and report steps as the other Unlock
	/// methods.
	/// </summary>
	public static void UnlockSixthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			// The flag is shared with the other methods, so a sign-in started here also blocks
			// ShowAchievements until the callback clears it.
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt6, 100.0f, (bool status)=> {
						Debug.Log("Achievement six completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt6, 100.0f, (bool status)=> {
				Debug.Log("Achievement six completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt7. When the user is not signed in, this call prompts a sign-in first and
	/// reports only if that succeeds.
	/// </summary>
	public static void UnlockSeventhAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt7, 100.0f, (bool status)=> {
						Debug.Log("Achievement seven completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt7, 100.0f, (bool status)=> {
				Debug.Log("Achievement seven completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt8 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockEightAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt8, 100.0f, (bool status)=> {
						Debug.Log("Achievement eight completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt8, 100.0f, (bool status)=> {
				Debug.Log("Achievement eight completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt9; the result is only logged, and nothing is returned to the caller.
	/// </summary>
	public static void UnlockNinthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			// The lambda runs later, so this method returns before the report is made whenever a
			// sign-in is needed.
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt9, 100.0f, (bool status)=> {
						Debug.Log("Achievement ninth completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt9, 100.0f, (bool status)=> {
				Debug.Log("Achievement ninth completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt10 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockTenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt10, 100.0f, (bool status)=> {
						Debug.Log("Achievement tenth completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt10, 100.0f, (bool status)=> {
				Debug.Log("Achievement tenth completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt11 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockEleventhAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt11, 100.0f, (bool status)=> {
						Debug.Log("Achievement Eleven completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt11, 100.0f, (bool status)=> {
				Debug.Log("Achievement Eleven completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt12 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockTwelthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt12, 100.0f, (bool status)=> {
						Debug.Log("Achievement Twelth completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt12, 100.0f, (bool status)=> {
				Debug.Log("Achievement Twelth completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt13; like every Unlock method, it returns at once while mWaitingForAuth is
	/// true.
	/// </summary>
	public static void UnlockThirteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt13, 100.0f, (bool status)=> {
						Debug.Log("Achievement Thirteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt13, 100.0f, (bool status)=> {
				Debug.Log("Achievement Thirteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt14 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockFourteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt14, 100.0f, (bool status)=> {
						Debug.Log("Achievement Fourteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt14, 100.0f, (bool status)=> {
				Debug.Log("Achievement Fourteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt15 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockFifteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt15, 100.0f, (bool status)=> {
						Debug.Log("Achievement fivteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt15, 100.0f, (bool status)=> {
				Debug.Log("Achievement fivteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt16 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockSixteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt16, 100.0f, (bool status)=> {
						Debug.Log("Achievement Sixteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt16, 100.0f, (bool status)=> {
				Debug.Log("Achievement Sixteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt17 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockSeventeenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt17, 100.0f, (bool status)=> {
						Debug.Log("Achievement Seventeen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt17, 100.0f, (bool status)=> {
				Debug.Log("Achievement Seventeen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt18 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockEightteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt18, 100.0f, (bool status)=> {
						Debug.Log("Achievement Eigthteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt18, 100.0f, (bool status)=> {
				Debug.Log("Achievement Eigthteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt19 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockNineteenthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt19, 100.0f, (bool status)=> {
						Debug.Log("Achievement Nineteen completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt19, 100.0f, (bool status)=> {
				Debug.Log("Achievement Nineteen completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt20 at full progress after the shared authentication check.
	/// </summary>
	public static void UnlockTwentythAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt20, 100.0f, (bool status)=> {
						Debug.Log("Achievement Twenty completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			Social.ReportProgress(Achievemnt20, 100.0f, (bool status)=> {
				Debug.Log("Achievement Twenty completed.");
			});
		}
	}

	/// <summary>
	/// Reports Achievemnt21, the last id field, using the same guard, sign-in and report steps as
	/// every other Unlock method.
	/// </summary>
	public static void UnlockTwentyFirstthAchievement (){
		if(mWaitingForAuth)
			return;
		
		Debug.Log("Checking user authentication for achievement");
		if (!Social.localUser.authenticated) {
			Debug.Log ("User not Authenticated. Authenticating for achievement");
			mWaitingForAuth = true;
			Social.localUser.Authenticate ((bool success) => {
				// Cleared before the success check, so the next call can retry whether or not this
				// sign-in worked.
				mWaitingForAuth = false;
				if(success){
					Social.ReportProgress(Achievemnt21, 100.0f, (bool status)=> {
						Debug.Log("Achievement Twentyone completed.");
					});
				} else {
					Debug.Log("Could Not Authenticate user for achievement");
				}
			});
		} else {
			// Already signed in: the report goes out immediately, and the callback only logs the
			// fixed completion message.
			Social.ReportProgress(Achievemnt21, 100.0f, (bool status)=> {
				Debug.Log("Achievement Twentyone completed.");
			});
		}
	}

}
