/*
 * Exposes static entry points that game code calls to ask for platform actions: a rating prompt,
 * an in-app purchase, an analytics log entry, or showing and hiding ads. Each call raises a
 * matching static event that outside code subscribes to. Each raising method first checks for
 * subscribers and returns silently if there are none, so these calls do nothing until something
 * attaches. Every event is raised with a null sender, and any data rides in the small read-only
 * EventArgs classes below. RemoveAds is the exception: it writes a saved flag directly instead of
 * raising an event.
 */
using System;

public class NativeHandlerWP8 
{
	public static event EventHandler EventRateGame;
	
	public static void RateGame()
	{
		// Needed because invoking an event that has no subscribers throws a
		// NullReferenceException.
		if (EventRateGame == null)
		{
			return;
		}
		// Both sender and args are null, so handlers of this event must not read either parameter.
		EventRateGame(null, null);		
	}
	
	public static event EventHandlerRateGamePopUp EventRateGamePopUp;
	
	public delegate void EventHandlerRateGamePopUp(object sender, EventArgsRateGameMessage e);
	
	public static void RateGamePopUp(string title, string yes, string notnow, string never, string message)
	{
		if (EventRateGamePopUp == null)
		{
			return;
		}
		// The five strings are passed on in the same order as the parameters.
		EventRateGamePopUp(null, new EventArgsRateGameMessage(title, yes, notnow, never, message));		
	}
	
	public static event EventHandlerBuyIAP EventBuyIAP;
	
	public delegate void EventHandlerBuyIAP(object sender, EventArgsIAPType e);
	
	public static void BuyIAP(int iapType)
	{
		if (EventBuyIAP == null)
		{
			return;
		}
		// iapType is forwarded unchanged, with no range check here.
		EventBuyIAP(null, new EventArgsIAPType(iapType));		
	}
	
	public static event EventArgsFlurryLogEvent EventFlurryLogEvent;
	
	public delegate void EventArgsFlurryLogEvent(object sender, EventArgsFlurryMessage e);
	
	public static void FlurryLogEvent(string message)
	{
		if (EventFlurryLogEvent == null)
		{
			return;
		}
		EventFlurryLogEvent(null, new EventArgsFlurryMessage(message));		
	}
	
	
	public static event EventHandler EventShowAd;
	
	public static void ShowAd()
	{
		if (EventShowAd == null)
		{
			return;
		}
		EventShowAd(null, null);		
	}
	
	public static event EventHandler EventShowMainMenuInterstitial;
	
	public static void ShowMainMenuInterstitial()
	{
		if (EventShowMainMenuInterstitial == null)
		{
			return;
		}
		EventShowMainMenuInterstitial(null, null);		
	}
	
	public static event EventHandler EventHideAd;
	
	public static void HideAd()
	{
		if (EventHideAd == null)
		{
			return;
		}
		EventHideAd(null, null);		
	}
	
	public static void RemoveAds()
	{
		// The ad methods in TempAdCenterHandler read this same "AdsRemoved" key before they start,
		// show or fetch banner, interstitial and video ads.
		PlayerPrefsX.SetBool("AdsRemoved", true);		
	}
}

/// <summary>
/// Carries the rating prompt text; the fields are set only in the constructor and exposed through
/// getters.
/// </summary>
public class EventArgsRateGameMessage : EventArgs
{
	private string title;
	private string yes;
	private string notnow;
	private string never;
	private string message;
	
	public EventArgsRateGameMessage(string title, string yes, string notnow, string never, string message)
	{
		this.title = title;
		this.yes = yes;
		this.notnow = notnow;
		this.never = never;
		this.message = message;
	}
	
	public string Title {
		get { return title; }
	}

    public string Yes {
        get { return yes; }
    }

	public string NotNow {
		get { return notnow; }
	}

    public string Never {
        get { return never; }
    }

	public string Message {
		get { return message; }
	}
}

public class EventArgsIAPType : EventArgs
{
	private int _iapType;
	
	public EventArgsIAPType(int iapType)
	{
		_iapType = iapType;
	}

	public int IAPType {
		get { return _iapType; }
	}
}

public class EventArgsFlurryMessage : EventArgs
{
	private string message;

    public EventArgsFlurryMessage(string message)
    {
        this.message = message;
    }
	
	public string Message {
		get { return message; }
	}
}
