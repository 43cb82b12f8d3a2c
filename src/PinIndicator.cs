/*
 * Draws a ten-pin diagram near the left edge: a triangle sprite with ten numbered markers laid out
 * in rows. DisablePinIdicatorNumber hides one marker by index and EnablePinIndicators shows them
 * all again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PinIndicator : FContainer
{
	FSprite pinTriangle;
	
	List<PinNumberIndicator> pinNumberIndicators = new List<PinNumberIndicator>();
	
	public PinIndicator ()
	{
		// create the pin numbers.
		SetupPinNumbers();
		// The triangle is added after the markers, so it draws above them.
		SetupPinTriangle();
		// Uses the triangle's width, so it must come after SetupPinTriangle; the centre sits half
		// a width plus 10 from the left edge.
		SetPosition(-Futile.screen.halfWidth + (pinTriangle.width * 0.5f)+10,0);
	}
	
	private void SetupPinNumbers(){
		
		// Rows sit at y -29, -10, 10 and 30 (triangleWidthOffset+1) with 1, 2, 3 and 4 markers, so
		// pin 1 is lowest; e.g. index 6 gets label 7 at (-35, 30).
		float triangleWidthOffset = 29;
		float fromCenterOffset = 10;
		
		for(int index = 0; index < 10; index++){
			
			if(index == 0){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(0f, -triangleWidthOffset), index + 1));
			} else if(index == 1){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(-14f, -fromCenterOffset), index + 1));
			} else if(index == 2){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(14f, -fromCenterOffset), index + 1));
			} else if(index == 3){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(-25f, fromCenterOffset), index + 1));
			} else if(index == 4){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(0f, fromCenterOffset), index + 1));
			} else if(index == 5){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(25f, fromCenterOffset), index + 1));
			} else if(index == 6){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(-35f, triangleWidthOffset+1), index + 1));
			} else if(index == 7){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(-12f, triangleWidthOffset+1), index + 1));
			} else if(index == 8){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(12f, triangleWidthOffset+1), index + 1));
			} else if(index == 9){
				pinNumberIndicators.Add(new PinNumberIndicator(new Vector2(35f, triangleWidthOffset+1), index + 1));
			}
			
			AddChild(pinNumberIndicators.Last());
		}
	}
	
	private void SetupPinTriangle(){
		pinTriangle = new FSprite("PinTriangle");
		AddChild(pinTriangle);
	}
	
	public void DisablePinIdicatorNumber(int pinNumber){
		// pinNumber is a zero-based index, so label 1 is index 0; values outside 0 to 9 throw.
		pinNumberIndicators[pinNumber].isVisible = false;
	}
	
	public void EnablePinIndicators(){
		for(int index = 0; index < pinNumberIndicators.Count;index++){
			pinNumberIndicators[index].isVisible = true;
		}
	}
}
