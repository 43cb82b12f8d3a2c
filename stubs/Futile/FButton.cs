// Stand-in for the Futile 2D framework's button (FButton). Not the real Futile: nothing is drawn; the
// button takes touches that begin on its hit rect (see Futile.Update) and signals press and release.
using System;
using UnityEngine;

public class FButton : FContainer
{
	protected FSprite _sprite;
	protected FLabel _label;
	protected string _upElementName;
	protected string _downElementName;
	/// <summary>
	/// This stub stores the over element but never shows it, since it handles only touches.
	/// Futile's own button switches to the over element while the mouse hovers, when one was given.
	/// </summary>
	protected string _overElementName;
	protected string _clickSoundName;
	protected bool _isEnabled = true;
	protected bool _isTouchDown;

	public event Action<FButton> SignalPress;
	public event Action<FButton> SignalRelease;
	public event Action<FButton> SignalReleaseOutside;

	public FButton(string upElementName, string downElementName = null, string overElementName = null, string clickSoundName = null)
	{
		_upElementName = upElementName;
		_downElementName = downElementName ?? upElementName;
		_overElementName = overElementName ?? upElementName;
		_clickSoundName = clickSoundName;
		_sprite = new FSprite(upElementName);
		AddChild(_sprite);
	}

	public FSprite sprite { get { return _sprite; } }
	public FLabel label { get { return _label; } }
	public bool isEnabled { get { return _isEnabled; } set { _isEnabled = value; } }

	/// <summary>The touchable area in the button's own space: the sprite's rect.</summary>
	public Rect hitRect
	{
		get
		{
			Rect r = _sprite.textureRect;
			return new Rect(_sprite.x + r.x * _sprite.scaleX, _sprite.y + r.y * _sprite.scaleY, r.width * _sprite.scaleX, r.height * _sprite.scaleY);
		}
	}

	public FLabel AddLabel(string fontName, string text, Color color)
	{
		if (_label != null) RemoveChild(_label);
		_label = new FLabel(fontName, text);
		_label.color = color;
		AddChild(_label);
		PlaceLabel();
		return _label;
	}

	public void SetElements(string upElementName, string downElementName, string overElementName)
	{
		_upElementName = upElementName;
		_downElementName = downElementName;
		_overElementName = overElementName;
		_sprite.SetElementByName(_isTouchDown ? _downElementName : _upElementName);
	}

	public void SetAnchor(float x, float y)
	{
		_sprite.SetAnchor(x, y);
		PlaceLabel();
	}

	public void SetAnchor(Vector2 anchor) { SetAnchor(anchor.x, anchor.y); }

	// The label sits at the centre of the sprite.
	private void PlaceLabel()
	{
		if (_label == null) return;
		Rect r = _sprite.textureRect;
		_label.SetPosition(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
	}

	private bool IsInside(FTouch touch)
	{
		return hitRect.Contains(GlobalToLocal(touch.position));
	}

	internal bool HandleSingleTouchBegan(FTouch touch)
	{
		_isTouchDown = false;
		if (!_isEnabled || !IsAncestryVisible() || !IsInside(touch)) return false;
		_isTouchDown = true;
		_sprite.SetElementByName(_downElementName);
		if (_clickSoundName != null) FSoundManager.PlaySound(_clickSoundName);
		if (SignalPress != null) SignalPress(this);
		return true;
	}

	internal void HandleSingleTouchMoved(FTouch touch)
	{
		_sprite.SetElementByName(IsInside(touch) ? _downElementName : _upElementName);
	}

	internal void HandleSingleTouchEnded(FTouch touch)
	{
		_isTouchDown = false;
		_sprite.SetElementByName(_upElementName);
		if (IsInside(touch))
		{
			if (SignalRelease != null) SignalRelease(this);
		}
		else if (SignalReleaseOutside != null)
		{
			SignalReleaseOutside(this);
		}
	}

	internal void HandleSingleTouchCanceled(FTouch touch)
	{
		_isTouchDown = false;
		_sprite.SetElementByName(_upElementName);
		if (SignalReleaseOutside != null) SignalReleaseOutside(this);
	}
}
