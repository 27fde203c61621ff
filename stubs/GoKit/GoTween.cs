// Small replacement for the GoKit tween library (tweens, chains, flows, configs): own code written from the game's calls; not GoKit's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, QuadIn }

public enum GoLoopType { RestartFromBeginning, PingPong }

/// <summary>What tweens, chains and flows share: iterations of one pass, play and completion.</summary>
public abstract class AbstractGoTween
{
	public float duration;
	public int iterations = 1;
	public GoLoopType loopType;
	public float totalElapsed;
	public bool isComplete;
	Action<AbstractGoTween> _onComplete;
	int _iteration;

	public float totalDuration { get { return duration * iterations; } }

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		_onComplete = onComplete;
	}

	/// <summary>Runs under Go from where it stands.</summary>
	public void play()
	{
		Go.addTween(this);
	}

	/// <summary>Advances by dt; true once complete (the onComplete handler has then run).</summary>
	public bool update(float dt)
	{
		if (isComplete) return true;
		totalElapsed = Math.Min(totalElapsed + dt, totalDuration);
		goTo(totalElapsed);
		if (totalElapsed < totalDuration) return false;
		isComplete = true;
		if (_onComplete != null) _onComplete(this);
		return true;
	}

	/// <summary>Shows the state at a time counted over all iterations; PingPong plays odd passes backwards.</summary>
	public void goTo(float time)
	{
		int it = duration > 0f ? Math.Min((int)(time / duration), iterations - 1) : iterations - 1;
		if (it > _iteration) applyPass(_iteration, duration);
		_iteration = it;
		applyPass(it, time - it * duration);
	}

	void applyPass(int it, float t)
	{
		apply(loopType == GoLoopType.PingPong && it % 2 == 1 ? duration - t : t);
	}

	/// <summary>Shows the state at time t (0..duration) within one forward pass.</summary>
	protected abstract void apply(float t);

	public abstract bool hasTarget(object target);
}

/// <summary>Drives properties of one target.</summary>
public sealed class GoTween : AbstractGoTween
{
	public object target;
	readonly GoEaseType _easeType;
	readonly List<AbstractTweenProperty> _properties = new List<AbstractTweenProperty>();
	bool _started;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		iterations = config.iterations;
		loopType = config.loopType;
		_easeType = config.easeType;
		foreach (AbstractTweenProperty p in config.properties) _properties.Add(p.copy());
		setOnCompleteHandler(onComplete ?? config.onCompleteHandler);
	}

	protected override void apply(float t)
	{
		if (!_started)
		{
			foreach (AbstractTweenProperty p in _properties) p.init(target);
			_started = true;
		}
		float f = duration > 0f ? t / duration : 1f;
		if (_easeType == GoEaseType.QuadIn) f *= f;
		foreach (AbstractTweenProperty p in _properties) p.apply(target, f);
	}

	public override bool hasTarget(object target)
	{
		return this.target == target;
	}
}

/// <summary>Tweens placed at start times; one pass lasts until the last of them ends.</summary>
public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	readonly List<KeyValuePair<float, AbstractGoTween>> _items = new List<KeyValuePair<float, AbstractGoTween>>();

	protected AbstractGoTweenCollection(GoTweenCollectionConfig config)
	{
		iterations = config.iterations;
	}

	protected void add(float startTime, AbstractGoTween tween)
	{
		_items.Add(new KeyValuePair<float, AbstractGoTween>(startTime, tween));
		duration = Math.Max(duration, startTime + tween.totalDuration);
	}

	protected override void apply(float t)
	{
		foreach (KeyValuePair<float, AbstractGoTween> item in _items)
		{
			if (t >= item.Key) item.Value.goTo(Math.Min(t - item.Key, item.Value.totalDuration));
		}
	}

	public override bool hasTarget(object target)
	{
		return _items.Exists(item => item.Value.hasTarget(target));
	}
}

/// <summary>Its tweens one after another.</summary>
public sealed class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain(GoTweenCollectionConfig config) : base(config) { }

	public GoTweenChain append(AbstractGoTween tween)
	{
		add(duration, tween);
		return this;
	}
}

/// <summary>Its tweens at their insert times.</summary>
public sealed class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow(GoTweenCollectionConfig config) : base(config) { }

	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		add(startTime, tween);
		return this;
	}
}

public class GoTweenConfig
{
	internal readonly List<AbstractTweenProperty> properties = new List<AbstractTweenProperty>();
	internal GoEaseType easeType;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal Action<AbstractGoTween> onCompleteHandler;

	public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
	{
		properties.Add(tweenProp);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformTweenProperty(false, endValue, isRelative));
	}

	public GoTweenConfig eulerAngles(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new TransformTweenProperty(true, endValue, isRelative));
	}

	/// <summary>Accepted and left out: there is no renderer whose material could change colour.</summary>
	public GoTweenConfig materialColor(Color endValue, string colorName = "_Color", bool isRelative = false)
	{
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.loopType = loopType;
		return setIterations(iterations);
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}

public class GoTweenCollectionConfig
{
	internal int iterations = 1;

	public GoTweenCollectionConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}
}

/// <summary>One driven value: its start is read when the tween first runs, then it goes start..end by the eased factor.</summary>
public abstract class AbstractTweenProperty
{
	internal AbstractTweenProperty copy()
	{
		return (AbstractTweenProperty)MemberwiseClone();
	}

	internal abstract void init(object target);

	internal abstract void apply(object target, float factor);
}

/// <summary>A float property or field of the target, found by name.</summary>
public sealed class FloatTweenProperty : AbstractTweenProperty
{
	readonly string _name;
	readonly float _endValue;
	readonly bool _isRelative;
	float _start, _end;

	public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false)
	{
		_name = propertyName;
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal override void init(object target)
	{
		PropertyInfo p = target.GetType().GetProperty(_name);
		_start = Convert.ToSingle(p != null ? p.GetValue(target) : target.GetType().GetField(_name).GetValue(target));
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void apply(object target, float factor)
	{
		float value = _start + (_end - _start) * factor;
		PropertyInfo p = target.GetType().GetProperty(_name);
		if (p != null) p.SetValue(target, value);
		else target.GetType().GetField(_name).SetValue(target, value);
	}
}

/// <summary>A Transform's position or euler angles.</summary>
sealed class TransformTweenProperty : AbstractTweenProperty
{
	readonly bool _angles;
	readonly Vector3 _endValue;
	readonly bool _isRelative;
	Vector3 _start, _end;

	public TransformTweenProperty(bool angles, Vector3 endValue, bool isRelative)
	{
		_angles = angles;
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal override void init(object target)
	{
		Transform t = (Transform)target;
		_start = _angles ? t.eulerAngles : t.position;
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void apply(object target, float factor)
	{
		Vector3 v = _start + (_end - _start) * factor;
		Transform t = (Transform)target;
		if (_angles) t.eulerAngles = v; else t.position = v;
	}
}
