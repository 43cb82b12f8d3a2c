/*
 * Shows one opponent profile for survival mode, read from a JSON profile object. The constructor
 * puts the background into an inner container, fills it with the profile's portrait, name image,
 * text rows and ball, then adds that container to this one. Every label row shares the same scale,
 * colour and left-middle anchor from the fields below. VSPosition gives callers a point relative
 * to the background for placing a marker on top of the panel.
 */
using UnityEngine;

public class SurvivalModePanel : FContainer
{
	private FContainer panelContainer;
	private FSprite background;
	
	private FSprite playerName;
	private FSprite player;
	private FLabel age;
	private FLabel from;
	private FLabel average;
	private FLabel myAlley;
	private FLabel myBall;
	private FSprite ball;
	private FLabel bowlingBall;
	
	private float fontScaling = 0.8f;
	private Color fontColor = Color.blue;
	/// <summary>
	/// Anchor (0, 0.5) puts the label's left edge at its x, so rows share a left margin instead of
	/// being centred.
	/// </summary>
	private Vector2 fontAnchor = new Vector2(0,0.5f);
	
    public SurvivalModePanel(TinyJSON.Variant profile)
    {
		panelContainer	= new FContainer();
		
		background = new FSprite("BackgroundPanel");
		panelContainer.AddChild(background);
		
		SetupProfile(profile);
		
		AddChild(panelContainer);
    }
	
	private void SetupProfile(TinyJSON.Variant profile)
	{
		// Vertical spacing between text rows, in the panel's own units.
		float yOffset = 20;
		
		player = new FSprite((string)profile[JSONKeys.image]);
		// Anchor (1, 0) is the bottom-right corner, and it is placed 48.5% of the way toward the
		// background's bottom-right corner, so the portrait sits just inside that corner.
		player.SetAnchor(1,0);
		player.SetPosition(background.width * 0.485f, -(background.height * 0.485f));
		panelContainer.AddChild(player);
		
		// The name is drawn from an image whose element name comes from the profile, not as text;
		// it is placed one image height below the background's top edge.
		playerName = new FSprite((string)profile[JSONKeys.name]);
		playerName.SetPosition(0, background.GetPosition().y + (background.height * 0.5f) - playerName.height);
		panelContainer.AddChild(playerName);
		
		age = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelAge") + ": " + (string)profile[JSONKeys.age]);
		age.scale = fontScaling;
		age.SetAnchor(fontAnchor);
		age.color = fontColor;
		age.SetPosition(-(background.width * 0.46f), player.height * 0.3f);
		panelContainer.AddChild(age);
		
		from = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelFrom") + ": " + (string)profile[JSONKeys.from]);
		from.scale = fontScaling;
		from.SetAnchor(fontAnchor);
		from.color = fontColor;
		from.SetPosition(-(background.width * 0.46f), age.GetPosition().y - yOffset);
		panelContainer.AddChild(from);
		
		// averageScore holds one entry per difficulty, indexed by the saved survival difficulty;
		// PlayerPrefs.GetInt returns 0 when the key is unset, so the first entry is used.
		average = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelAverage") + ": " + (string)profile[JSONKeys.averageScore][PlayerPrefs.GetInt(SaveDataTags.survivalDifficulty)]);
		average.scale = fontScaling;
		average.SetAnchor(fontAnchor);
		average.color = fontColor;
		// Rows step down from the age row by multiples of yOffset: from -20, average -40, alley
		// -60, ball -80.
		average.SetPosition(-(background.width * 0.46f), age.GetPosition().y - (yOffset * 2));
		panelContainer.AddChild(average);
		
		myAlley = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelAlley") + ": " + (string)profile[JSONKeys.favouriteAlley]);
		myAlley.scale = fontScaling;
		myAlley.SetAnchor(fontAnchor);
		myAlley.color = fontColor;
		myAlley.SetPosition(-(background.width * 0.46f), age.GetPosition().y - (yOffset * 3));
		panelContainer.AddChild(myAlley);
		
		myBall = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelBall") + ":");
		myBall.scale = fontScaling;
		myBall.SetAnchor(fontAnchor);
		myBall.color = fontColor;
		myBall.SetPosition(-(background.width * 0.46f), age.GetPosition().y - (yOffset * 4));
		panelContainer.AddChild(myBall);
		
		ball = new FSprite((string)profile[JSONKeys.ballImage]);
		// The ball image sits left of centre, 0.7 of its height below the "Ball:" row, and its
		// name label goes 0.65 of that height below it, in red.
		ball.SetPosition(-(background.width * 0.25f), myBall.GetPosition().y - (ball.height * 0.7f));
		panelContainer.AddChild(ball);
		
		bowlingBall  = new FLabel(FutileMain.instance.fontGeneral, (string)profile[JSONKeys.ballOfChoice]);
		bowlingBall.scale = fontScaling;
		bowlingBall.color = Color.red;
		bowlingBall.SetPosition(ball.GetPosition().x, ball.GetPosition().y - (ball.height * 0.65f));
		panelContainer.AddChild(bowlingBall);
	}
	
	public Vector2 VSPosition()
	{
		// Both offsets use the background width; for a 400-wide background at the origin this
		// returns (120, -60).
		return new Vector2(background.GetPosition().x + (background.width * 0.3f), background.GetPosition().y - (background.width * 0.15f));
	}
}
