// Small replacement for the GoKit tween library (Go, the tween runner): own code written from the game's calls; not GoKit's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs the added tweens each frame; made on first use of instance, on a kept GameObject "Go".</summary>
public class Go : MonoBehaviour
{
	static Go _instance;
	readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	public static Go instance
	{
		get
		{
			if (!_instance)
			{
				GameObject go = new GameObject("Go");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<Go>();
			}
			return _instance;
		}
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (!instance._tweens.Contains(tween)) instance._tweens.Add(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (_instance) _instance._tweens.RemoveAll(t => t.hasTarget(target));
	}

	void Update()
	{
		foreach (AbstractGoTween tween in _tweens.ToArray())
		{
			if (tween.update(Time.deltaTime)) _tweens.Remove(tween);
		}
	}
}
