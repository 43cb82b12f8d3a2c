// Stand-in for the Futile 2D framework's scene graph (FNode, FContainer, FStage). Not the real Futile:
// nothing is drawn; positions, scales, visibility, children and the update/multi-touch hooks are real.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FNode
{
	protected float _x;
	protected float _y;
	protected float _scaleX = 1f;
	protected float _scaleY = 1f;
	protected float _rotation;
	protected float _alpha = 1f;
	protected bool _isVisible = true;
	internal FContainer _container;
	internal Action _updateHandler;
	internal bool _isMultiTouchEnabled;

	public float x { get { return _x; } set { _x = value; } }
	public float y { get { return _y; } set { _y = value; } }
	public float scaleX { get { return _scaleX; } set { _scaleX = value; } }
	public float scaleY { get { return _scaleY; } set { _scaleY = value; } }
	public float scale { get { return _scaleX; } set { _scaleX = value; _scaleY = value; } }
	/// <summary>Degrees, clockwise as in Futile.</summary>
	public float rotation { get { return _rotation; } set { _rotation = value; } }
	public float alpha { get { return _alpha; } set { _alpha = value; } }
	public bool isVisible { get { return _isVisible; } set { _isVisible = value; } }

	public FContainer container { get { return _container; } }

	/// <summary>The stage this node is on (through its containers), or null.</summary>
	public FStage stage
	{
		get
		{
			FNode node = this;
			while (node._container != null) node = node._container;
			return node as FStage;
		}
	}

	public void SetPosition(float newX, float newY) { _x = newX; _y = newY; }
	public void SetPosition(Vector2 position) { _x = position.x; _y = position.y; }
	public Vector2 GetPosition() { return new Vector2(_x, _y); }

	public void RemoveFromContainer()
	{
		if (_container != null) _container.RemoveChild(this);
	}

	// Maps a point of this node's own space to its container's space.
	internal Vector2 ToParent(Vector2 p)
	{
		float sx = p.x * _scaleX, sy = p.y * _scaleY;
		float rad = _rotation * Mathf.Deg2Rad;
		float cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
		return new Vector2(_x + sx * cos + sy * sin, _y - sx * sin + sy * cos);
	}

	internal Vector2 FromParent(Vector2 p)
	{
		float qx = p.x - _x, qy = p.y - _y;
		float rad = _rotation * Mathf.Deg2Rad;
		float cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
		float rx = qx * cos - qy * sin, ry = qx * sin + qy * cos;
		return new Vector2(_scaleX == 0 ? 0 : rx / _scaleX, _scaleY == 0 ? 0 : ry / _scaleY);
	}

	/// <summary>A point in this node's space to stage (global) space, through every container.</summary>
	public Vector2 LocalToGlobal(Vector2 localPoint)
	{
		Vector2 p = localPoint;
		for (FNode node = this; node != null; node = node._container) p = node.ToParent(p);
		return p;
	}

	/// <summary>A point in stage (global) space to this node's space.</summary>
	public Vector2 GlobalToLocal(Vector2 globalPoint)
	{
		List<FNode> chain = new List<FNode>();
		for (FNode node = this; node != null; node = node._container) chain.Add(node);
		Vector2 p = globalPoint;
		for (int i = chain.Count - 1; i >= 0; i--) p = chain[i].FromParent(p);
		return p;
	}

	/// <summary>True when this node and all its containers are visible.</summary>
	public bool IsAncestryVisible()
	{
		for (FNode node = this; node != null; node = node._container)
		{
			if (!node._isVisible) return false;
		}
		return true;
	}

	/// <summary>The handler is called every frame while this node is on the stage.</summary>
	public void ListenForUpdate(Action handleUpdateCallback) { _updateHandler = handleUpdateCallback; }
	public void RemoveListenForUpdate() { _updateHandler = null; }

	/// <summary>While on the stage, a node that is an FMultiTouchableInterface gets every frame's touches.</summary>
	public void EnableMultiTouch() { _isMultiTouchEnabled = true; }
	public void DisableMultiTouch() { _isMultiTouchEnabled = false; }

	// Depth-first, in draw order (a node before its children, children in order).
	internal virtual void Collect(List<FNode> into) { into.Add(this); }
}

public class FContainer : FNode
{
	protected List<FNode> _childNodes = new List<FNode>();

	public void AddChild(FNode node)
	{
		AddChildAtIndex(node, _childNodes.Count);
	}

	public void AddChildAtIndex(FNode node, int newIndex)
	{
		if (node._container == this)
		{
			int old = _childNodes.IndexOf(node);
			_childNodes.RemoveAt(old);
			if (old < newIndex) newIndex--;
		}
		else if (node._container != null)
		{
			node._container.RemoveChild(node);
		}
		newIndex = Math.Max(0, Math.Min(newIndex, _childNodes.Count));
		_childNodes.Insert(newIndex, node);
		node._container = this;
	}

	public void RemoveChild(FNode node)
	{
		if (node == null || node._container != this) return;
		_childNodes.Remove(node);
		node._container = null;
	}

	public void RemoveAllChildren()
	{
		foreach (FNode node in _childNodes) node._container = null;
		_childNodes.Clear();
	}

	public FNode GetChildAt(int index) { return _childNodes[index]; }
	public int GetChildCount() { return _childNodes.Count; }

	internal override void Collect(List<FNode> into)
	{
		into.Add(this);
		foreach (FNode child in _childNodes) child.Collect(into);
	}
}

/// <summary>The root container that Futile updates and sends touches to.</summary>
public class FStage : FContainer
{
	public string name;

	public FStage(string name) { this.name = name; }

	internal List<FNode> AllNodes()
	{
		List<FNode> nodes = new List<FNode>();
		Collect(nodes);
		return nodes;
	}
}
