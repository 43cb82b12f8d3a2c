// Stand-in for the Futile 2D framework's sprites and labels (FSprite, FLabel, FAtlasElement). Not the real
// Futile: nothing is drawn; every atlas element is a blank placeholder of one fixed size unless the start
// gives it a size.
using System.Collections.Generic;
using UnityEngine;

public class FAtlasElement
{
	/// <summary>The size every placeholder element has, in points.</summary>
	public static readonly Vector2 PlaceholderSize = new Vector2(100f, 50f);
	/// <summary>Stand-in extra: sizes in points of named elements, as an atlas would give them (the start
	/// may fill it); names not in it get PlaceholderSize.</summary>
	public static readonly Dictionary<string, Vector2> sizes = new Dictionary<string, Vector2>();

	public string name;
	public Vector2 sourceSize;

	public FAtlasElement(string name)
	{
		this.name = name;
		if (name == null || !sizes.TryGetValue(name, out sourceSize)) sourceSize = PlaceholderSize;
	}
}

public class FSprite : FNode
{
	protected FAtlasElement _element;
	protected float _anchorX = 0.5f;
	protected float _anchorY = 0.5f;
	protected Color _color = Color.white;

	public FSprite(string elementName)
	{
		_element = new FAtlasElement(elementName);
	}

	public FAtlasElement element { get { return _element; } }

	public void SetElementByName(string elementName) { _element = new FAtlasElement(elementName); }

	public Color color { get { return _color; } set { _color = value; } }

	public void SetAnchor(float newX, float newY) { _anchorX = newX; _anchorY = newY; }
	public void SetAnchor(Vector2 newAnchor) { SetAnchor(newAnchor.x, newAnchor.y); }

	/// <summary>The element's rect in this sprite's own space, placed by the anchor.</summary>
	public Rect textureRect
	{
		get
		{
			Vector2 size = _element.sourceSize;
			return new Rect(-_anchorX * size.x, -_anchorY * size.y, size.x, size.y);
		}
	}

	public float width
	{
		get { return _scaleX * _element.sourceSize.x; }
		set { _scaleX = value / _element.sourceSize.x; }
	}

	public float height
	{
		get { return _scaleY * _element.sourceSize.y; }
		set { _scaleY = value / _element.sourceSize.y; }
	}
}

public class FLabel : FNode
{
	protected string _fontName;
	protected string _text;
	protected float _anchorX = 0.5f;
	protected float _anchorY = 0.5f;
	protected Color _color = Color.white;

	public FLabel(string fontName, string text)
	{
		_fontName = fontName;
		_text = text ?? "";
	}

	public string text { get { return _text; } set { _text = value ?? ""; } }
	public Color color { get { return _color; } set { _color = value; } }

	public void SetAnchor(float newX, float newY) { _anchorX = newX; _anchorY = newY; }
	public void SetAnchor(Vector2 newAnchor) { SetAnchor(newAnchor.x, newAnchor.y); }
}
