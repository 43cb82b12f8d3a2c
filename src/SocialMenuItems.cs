/*
 * Builds a row of three social buttons centred on the container: Twitter in the middle, Facebook
 * to the left and email to the right, each offset by 1.35 times its own sprite width. Every button
 * plays the shared menu click sound. Facebook and Twitter open a web page through
 * Application.OpenURL, and email opens a mail link whose subject and body are URL-encoded (%20 for
 * spaces).
 */
using UnityEngine;

public class SocialMenuItems : FContainer
{
	private FButton facebook;
	private FButton twitter;
	private FButton subscribe;
	
    public SocialMenuItems()
    {
		twitter = new FButton("ButtonTwitter", "ButtonDownTwitter");
		twitter.SetPosition(0, 0);
		AddChild(twitter);
		twitter.SignalRelease += HandleTwitterButtonRelease;
		twitter.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		
		facebook = new FButton("ButtonFacebook", "ButtonDownFacebook");
		facebook.SetPosition(-(facebook.sprite.width * 1.35f), 0);
		AddChild(facebook);
		facebook.SignalRelease += HandleFacebookButtonRelease;
		facebook.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		
		subscribe = new FButton("ButtonEmail", "ButtonDownEmail");
		subscribe.SetPosition(subscribe.sprite.width * 1.35f, 0);
		AddChild(subscribe);
		subscribe.SignalRelease += HandleSubscribeButtonRelease;
		subscribe.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
    }
	
	private void HandleFacebookButtonRelease(FButton button)
	{
        Application.OpenURL("http://facebook.com/examplestudio");
	}
	
	private void HandleTwitterButtonRelease(FButton button)
	{
        Application.OpenURL("http://twitter.com/examplestudio");
	}
	
	private void HandleSubscribeButtonRelease(FButton button)
	{
		Application.OpenURL("mailto:mailinglist@studio.example?subject=Action%20Bowling%202&body=Subscribe%20to%20the%20Example%20Studio%20mailing%20list.");
	}
}
