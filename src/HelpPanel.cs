/*
 * Builds a help overlay whose content depends on the panel number passed in. The constructor loads
 * the help atlas, adds a full-panel button as the background, then runs one of three setup
 * methods. Each setup stacks a title, picture sprites and captions downward, placing every element
 * from the y of the element above it, so moving one element shifts everything below it. The sprite
 * and label lists hold the created elements in order, and some captions are placed using First(),
 * meaning the first sprite added.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HelpPanel : FContainer
{
	/// <summary>
	/// Exposed through Button so the owner can react to taps anywhere on the panel.
	/// </summary>
	private FButton background;
	private FLabel title;
	private List<FSprite> sprite = new List<FSprite>();
	private List<FLabel> label = new List<FLabel>();
	
	public HelpPanel(int whichPanel)
	{
		// Loaded before any sprite is created, because the background and help pictures are looked
		// up by element name.
		Futile.atlasManager.LoadAtlas("Atlases/HelpAtlas");
		background = new FButton("BackgroundPanel");
		AddChild(background);
		
		// A number that matches no HelpType case leaves only the background on screen, and title
		// stays null.
		switch(whichPanel)
		{
			case (int)HelpType.SinglePlayer : SetupSinglePlayer(); break;
			case (int)HelpType.Multiplayer : SetupMultiplayer(); break;
			case (int)HelpType.Practice : SetupPractice(); break;
		}
	}
	
	public FButton Button
	{
		get{return background;}
	}
	
	private void SetupSinglePlayer()
	{
		title = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelTitleControls"));
		title.color = Color.blue;
		title.scale = 1.2f;
		// Title sits at 42.5% of the background height above its centre; for a 600-high background
		// that is y = 255.
		title.SetPosition(0, background.sprite.height * 0.425f);
		AddChild(title);
		
		sprite.Add(new FSprite("HelpStraightBall"));
		// Picture centre goes three quarters of its own height below the title, and its caption
		// goes 0.8 of that height below the picture.
		sprite.Last().SetPosition(0, title.GetPosition().y - sprite.Last().height * 0.75f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpSingleStraight")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.75f;
		label.Last().SetPosition(0, sprite.Last().GetPosition().y - sprite.Last().height * 0.8f);
		AddChild(label.Last());
		
		sprite.Add(new FSprite("HelpCurveBall"));
		sprite.Last().SetPosition(0, label.Last().GetPosition().y - sprite.Last().height * 0.9f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpSingleCurve")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.75f;
		label.Last().SetPosition(0, sprite.Last().GetPosition().y - sprite.Last().height * 0.8f);
		AddChild(label.Last());
	}
	
	private void SetupMultiplayer()
	{
		title = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelTitleControls"));
		title.color = Color.blue;
		title.scale = 1.2f;
		title.SetPosition(0, background.sprite.height * 0.425f);
		AddChild(title);
		
		sprite.Add(new FSprite("HelpStraightBall"));
		// Two columns at plus and minus a quarter of the background width; both pictures take
		// their y from the title, so the tops line up when heights match.
		sprite.Last().SetPosition(-(background.sprite.width * 0.25f), title.GetPosition().y - sprite.Last().height * 0.75f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpStraight")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		label.Last().SetPosition(-(background.sprite.width * 0.25f), sprite.Last().GetPosition().y - sprite.Last().height * 0.65f);
		AddChild(label.Last());
		
		sprite.Add(new FSprite("HelpCurveBall"));
		sprite.Last().SetPosition(background.sprite.width * 0.25f, title.GetPosition().y - sprite.Last().height * 0.75f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpCurve")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		// Uses the first (straight-ball) sprite's y and height so this caption shares a baseline
		// with the left caption even if the curve picture is a different height.
		label.Last().SetPosition(background.sprite.width * 0.25f, sprite.First().GetPosition().y - sprite.First().height * 0.65f);
		AddChild(label.Last());
		
		sprite.Add(new FSprite("HelpSwipeScore"));
		// The scoreboard picture is fixed below centre at 16.5% of the background height rather
		// than chained to the columns above.
		sprite.Last().SetPosition(0, -(background.sprite.height * 0.165f));
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpScoreboard")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		// Spanish text sits slightly closer to the picture (0.85 rather than 0.9 of the first
		// sprite's height).
		if(FutileMain.instance.Localisation.SystemLanguage().Equals("es"))
			label.Last().SetPosition(0, sprite.Last().GetPosition().y - sprite.First().height * 0.85f);
		else
			label.Last().SetPosition(0, sprite.Last().GetPosition().y - sprite.First().height * 0.9f);
		AddChild(label.Last());
	}
	
	private void SetupPractice()
	{
		title = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelTitleControls"));
		title.color = Color.blue;
		title.scale = 1.2f;
		title.SetPosition(0, background.sprite.height * 0.425f);
		AddChild(title);
		
		sprite.Add(new FSprite("HelpStraightBall"));
		sprite.Last().SetPosition(-(background.sprite.width * 0.25f), title.GetPosition().y - sprite.Last().height * 0.75f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpStraight")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		label.Last().SetPosition(-(background.sprite.width * 0.25f), sprite.Last().GetPosition().y - sprite.Last().height * 0.65f);
		AddChild(label.Last());
		
		sprite.Add(new FSprite("HelpCurveBall"));
		sprite.Last().SetPosition(background.sprite.width * 0.25f, title.GetPosition().y - sprite.Last().height * 0.75f);
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpCurve")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		label.Last().SetPosition(background.sprite.width * 0.25f, sprite.First().GetPosition().y - sprite.First().height * 0.65f);
		AddChild(label.Last());
		
		sprite.Add(new FSprite("HelpPinDots"));
		// Practice shows the pin picture in the slot where the multiplayer help shows the
		// scoreboard, a little lower at 17.5% below centre.
		sprite.Last().SetPosition(0, -(background.sprite.height * 0.175f));
		AddChild(sprite.Last());
		
		label.Add(new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelHelpPracticePin")));
		label.Last().color = Color.blue;
		label.Last().scale = 0.6f;
		label.Last().SetPosition(0, sprite.Last().GetPosition().y - sprite.First().height * 0.8f);
		AddChild(label.Last());
	}
}
