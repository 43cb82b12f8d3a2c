/*
 * A static bridge from game code to NativeJava.Instance for rating prompts, coin purchases, Flurry
 * analytics events, ads and a Chartboost "more games" screen. The PlayerPrefsX flags "NeverRate",
 * "GameRated" and "AdsRemoved" decide whether a native call goes through. This class writes the
 * two rating flags but only ever reads "AdsRemoved".
 */
using UnityEngine;

public class NativeWrapper {

	public NativeWrapper(){
		
	}

	/// <summary>
	/// Opens the native rating flow, then sets both rating flags, so any later RateGamePopUp call
	/// returns without prompting.
	/// </summary>
	public static void RateGame(){
		NativeJava.Instance.rateGame();
		PlayerPrefsX.SetBool("NeverRate", true);
		PlayerPrefsX.SetBool("GameRated", true);
	}
	
	public static void RateGamePopUp(){
		// Either flag is enough to suppress the prompt. NeverRateGame and GameRated each set one
		// of them.
		if (PlayerPrefsX.GetBool("GameRated") || PlayerPrefsX.GetBool("NeverRate"))
			return;
		
		NativeJava.Instance.rateUsPopUp();
	}
	
	public static void NeverRateGame(){
		PlayerPrefsX.SetBool("NeverRate", true);
	}
		
	public static void GameRated(){
		PlayerPrefsX.SetBool("GameRated", true);
	}
	
	/// <summary>
	/// Maps iapType 1 to 6 onto a native coin purchase and logs its Flurry event before buying. Any
	/// other value does nothing: no event is logged and no purchase is started.
	/// </summary>
	public static void BuyIAP(int iapType){
		switch(iapType) {
			case 1:	
				NativeWrapper.FlurryLogEvent("IAP - Action Pack");
				NativeJava.Instance.buy2000Coins();
				break;
			case 2:
				NativeWrapper.FlurryLogEvent("IAP - Booster Pack");
				NativeJava.Instance.buy4500Coins();
				break;
			case 3:
				NativeWrapper.FlurryLogEvent("IAP - Party Packk");
				NativeJava.Instance.buy7000Coins();
				break;
			case 4:
				NativeWrapper.FlurryLogEvent("IAP - Deluxe Pack");
				NativeJava.Instance.buy15000Coins();
				break;
			case 5:
				NativeWrapper.FlurryLogEvent("IAP - Mega Pack");
				NativeJava.Instance.buy30000Coins();
				break;
			case 6:
				NativeWrapper.FlurryLogEvent("IAP - Ultra Pack");
				
				NativeJava.Instance.buy60000Coins();
				break;			 
		}
	}
	
	public static void RestorePurchases(){
		NativeJava.Instance.restoreProducts();
	}
	
	public static void PurchaseAds(){
		NativeJava.Instance.purchaseAds();
	}
	
	public static void RemoveAds(){
		// This logs the event after the native call, while BuyIAP logs before it.
		NativeJava.Instance.removeAds();
		NativeWrapper.FlurryLogEvent("IAP - NoAds");
	}
	
	public static void FlurryLogEvent(string message){
		NativeJava.Instance.flurryLogEvent(message);
	}
	
	public static void ShowAd(){
		// Each ad method returns early once "AdsRemoved" is true, so no native ad call is made.
		if (PlayerPrefsX.GetBool("AdsRemoved")){
			return;
		}
		NativeJava.Instance.showAd();
	}
	
	public static void ShowInterstitialMainMenu(){
		if (PlayerPrefsX.GetBool("AdsRemoved")){
			return;
		}
		NativeJava.Instance.loadInterstitialMainMenu();
	}
	
	public static void HideAd(){
		if (PlayerPrefsX.GetBool("AdsRemoved")){
			return;
		}
		NativeJava.Instance.hideAd();
	}
	
	public static void ShowLoading(){
	}
	
	public static void HideLoading(){
	}
	
	public static void GetAllMatchesData(){
	}
	
	public static void GetAllMatchData(string updatedGame){
		
	}
	
	public static void LoadMatch(string matchID){
		
	}
	
	public static void LoadMultiplayer(){

	}
	
	public static void CreateRematch(string matchID){
		
	}
	public static void RemoveGame(string matchID){
		
	}
	public static void DeleteGame(string matchID){
		
	}
	
	public static void SendTurn(){
		
	}
	
	public static void SendScoreboardData(string id, int value){
		
	}
	
	public static void InMenu(bool isInMenu){
	}

	public static void LoadChartboostMoreGames(){
		NativeJava.Instance.loadChartboostMoreGames();
	}
	
	public static void CheckPaeDae(int numberOfStrikes, int mostStrikesInRow){
		
	}
	
	public static void LoadAchievements(){
		
	}
	
	public static void LoadScoreboard(){
		
	}
	
	public static void CheckForScoreAchievements(ScoreData gameData){
		
	}
	
	public static void CheckForAchievementsGameOver(ScoreData gameData){
	}
}

public class NativeHandler
{
}

public class NativeMultiplayerHandler
{
}
