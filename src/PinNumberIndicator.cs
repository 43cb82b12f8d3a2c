/*
 * One pin marker: a centred sprite with its number in black ArialBlack drawn over it, placed where
 * the caller says.
 */
using UnityEngine;

public class PinNumberIndicator : FContainer
{
	FSprite sprite;
	FLabel label;
	
	public PinNumberIndicator (Vector2 position, int number)
	{
		SetPosition(position);
		sprite = new FSprite("PinIndicator");
		sprite.SetAnchor(0.5f, 0.5f);
		
		label = new FLabel(FutileMain.instance.fontArial, number.ToString());
		label.SetAnchor(0.5f, 0.2f);
		label.color = Color.black;
		
		AddChild(sprite);
		AddChild(label);
	}
}
