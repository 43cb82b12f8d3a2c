// Stand-in for the GoKit tween library (Go, GoTweenConfig, GoTween, AbstractGoTween, GoEaseType,
// GoLoopType, GoDuplicatePropertyRuleType). Not the real GoKit. Tweens set float fields or properties by
// reflection over time, advanced each frame by Time.deltaTime from the Update of a Go component on a
// DontDestroyOnLoad object that Go creates when first needed (and again when it has been destroyed).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Only three ease types here; GoKit's GoEaseType has many more, such as sine, quad, elastic and
/// bounce curves.
/// </summary>
public enum GoEaseType { Linear, BackIn, BackOut }

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoDuplicatePropertyRuleType { None, RemoveRunningProperty }

public class Go : MonoBehaviour
{
	public static GoEaseType defaultEaseType = GoEaseType.Linear;
	public static GoDuplicatePropertyRuleType duplicatePropertyRule = GoDuplicatePropertyRuleType.None;

	private static Go _instance;
	private static readonly List<GoTween> _tweens = new List<GoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		if (_instance == null)
		{
			// A destroyed holder means a new world: tweens of the old one are dropped.
			_tweens.Clear();
			GameObject holder = new GameObject("GoKit");
			DontDestroyOnLoad(holder);
			_instance = holder.AddComponent<Go>();
		}
		GoTween tween = new GoTween(target, duration, config);
		if (duplicatePropertyRule == GoDuplicatePropertyRuleType.RemoveRunningProperty)
		{
			foreach (GoTween running in _tweens)
			{
				if (ReferenceEquals(running.target, target)) running.RemoveProperties(tween);
			}
		}
		_tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		if (_instance != this) return;
		float dt = Time.deltaTime;
		foreach (GoTween tween in _tweens.ToArray())
		{
			if (!tween.isFinished) tween.Advance(dt);
		}
		_tweens.RemoveAll(t => t.isFinished);
	}

	internal static float Ease(GoEaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case GoEaseType.BackIn:
				return t * t * ((s + 1f) * t - s);
			case GoEaseType.BackOut:
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			default:
				return t;
		}
	}
}

public class GoTweenConfig
{
	internal class Prop
	{
		public string name;
		public float value;
		public bool isRelative;
	}

	internal List<Prop> props = new List<Prop>();
	internal float delay;
	internal GoEaseType? easeType;
	internal int iterations = 1;
	internal GoLoopType loopType = GoLoopType.RestartFromBeginning;
	internal Action<AbstractGoTween> onStartHandler;
	internal Action<AbstractGoTween> onCompleteHandler;

	/// <summary>
	/// The only property kind here; GoKit's config also tweens Vector3, colour and other values
	/// through methods such as vector3Prop and colorProp.
	/// </summary>
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		Prop prop = new Prop();
		prop.name = propertyName;
		prop.value = endValue;
		prop.isRelative = isRelative;
		props.Add(prop);
		return this;
	}

	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }

	/// <summary>-1 repeats forever.</summary>
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	/// <summary>Called once the delay is over, before the first value is set.</summary>
	public GoTweenConfig onStart(Action<AbstractGoTween> handler) { onStartHandler += handler; return this; }
	/// <summary>Called after the last iteration.</summary>
	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { onCompleteHandler += handler; return this; }
}

/// <summary>
/// GoKit's AbstractGoTween also offers play, pause, complete and destroy; this one carries only the
/// finished flag.
/// </summary>
public abstract class AbstractGoTween
{
	internal bool isFinished;
}

public class GoTween : AbstractGoTween
{
	private class Property
	{
		public string name;
		public float value;
		public bool isRelative;
		public PropertyInfo property;
		public FieldInfo field;
		public float start;
		public float end;

		public float Get(object target) { return property != null ? (float)property.GetValue(target) : (float)field.GetValue(target); }

		public void Set(object target, float v)
		{
			if (property != null) property.SetValue(target, v);
			else field.SetValue(target, v);
		}
	}

	public object target;
	private readonly float _duration;
	private readonly float _delay;
	private readonly GoEaseType _easeType;
	private readonly int _iterations;
	private readonly GoLoopType _loopType;
	private readonly Action<AbstractGoTween> _onStart;
	private readonly Action<AbstractGoTween> _onComplete;
	private readonly List<Property> _properties = new List<Property>();
	private float _elapsed;
	private bool _started;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		_duration = duration;
		_delay = config.delay;
		_easeType = config.easeType ?? Go.defaultEaseType;
		_iterations = config.iterations;
		_loopType = config.loopType;
		_onStart = config.onStartHandler;
		_onComplete = config.onCompleteHandler;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		Type type = target.GetType();
		foreach (GoTweenConfig.Prop prop in config.props)
		{
			Property p = new Property();
			p.name = prop.name;
			p.value = prop.value;
			p.isRelative = prop.isRelative;
			p.property = type.GetProperty(prop.name, flags);
			if (p.property == null || p.property.PropertyType != typeof(float) || !p.property.CanWrite || !p.property.CanRead)
			{
				p.property = null;
				p.field = type.GetField(prop.name, flags);
				if (p.field == null || p.field.FieldType != typeof(float))
				{
					throw new ArgumentException("GoTween: " + type.Name + " has no float property or field '" + prop.name + "'");
				}
			}
			_properties.Add(p);
		}
	}

	// The duplicate-property rule: properties the newer tween also animates stop being animated here.
	internal void RemoveProperties(GoTween newer)
	{
		foreach (Property p in newer._properties) _properties.RemoveAll(q => q.name == p.name);
	}

	internal void Advance(float deltaTime)
	{
		_elapsed += deltaTime;
		if (!_started)
		{
			if (_elapsed < _delay) return;
			_started = true;
			if (_onStart != null) _onStart(this);
			if (isFinished) return;
			foreach (Property p in _properties)
			{
				p.start = p.Get(target);
				p.end = p.isRelative ? p.start + p.value : p.value;
			}
		}

		float t = _elapsed - _delay;
		bool done = _iterations >= 0 && t >= _duration * _iterations;
		int iteration;
		float fraction;
		if (done)
		{
			iteration = Math.Max(_iterations - 1, 0);
			fraction = 1f;
		}
		else if (_duration <= 0f)
		{
			iteration = 0;
			fraction = 1f;
		}
		else
		{
			iteration = (int)(t / _duration);
			fraction = (t - iteration * _duration) / _duration;
		}
		if (_loopType == GoLoopType.PingPong && iteration % 2 == 1) fraction = 1f - fraction;
		float eased = Go.Ease(_easeType, fraction);
		foreach (Property p in _properties.ToArray()) p.Set(target, p.start + (p.end - p.start) * eased);

		if (done)
		{
			isFinished = true;
			if (_onComplete != null) _onComplete(this);
		}
	}
}
