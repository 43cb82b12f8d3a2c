/*
 * Gives game code one shared object for platform actions such as rating, purchases and ads.
 * Instance creates that object lazily on first access. rateGame opens the game's store listing
 * through Unity's Application.OpenURL.
 */
using UnityEngine;
using System;

public class NativeJava {
   
    //
    // Static attributes!
    //
    static NativeJava instance;

	
	// Private constructor for to create a singleton
    private NativeJava(){
    	// If a shared instance already exists, it stays the shared one and this new object is not
    	// registered.
    	if(instance != null){
    		return;
    	}
    	
    	instance = this;
    }
    
    
    // This is a singleton
    public static NativeJava Instance {
    	get {
    		// The object is created on the first read, and every later read returns that same
    		// object.
    		if(instance == null){
    			instance = new NativeJava();
    		}
    		
    		return instance;
    	}
    }
    
    public void flurryLogEvent(String message){
    }
    
    
	public void rateUsPopUp(){
    }
    
    /*
     * Do a rate of the game
     */
	public void rateGame(){
    	// Unity passes the address to the operating system, which opens it in the browser or store
    	// app.
    	Application.OpenURL("https://play.google.com/store/apps/details?id=com.landetra.ActionBowling2");
    }
    
    
	public void removeAds(){
    }
    
    
    public void buy2000Coins(){
    }
    
    
    public void buy4500Coins(){
    }
    
    
    public void buy7000Coins(){
    }
    
    
    public void buy15000Coins(){
    }
    
    
    public void buy30000Coins(){
    }
    
    
    public void buy60000Coins(){
    }

	
	
	public void restoreProducts(){
	}
	
    
	public void purchaseAds(){
	}


    public void showAd(){
    }
    
    public void hideAd(){
    }
    
	public void loadInterstitialMainMenu(){
	}
	
	public void loadChartboostMoreGames(){
	}

}
