// Stand-in for the DFGUI plug-in: empty declarations of the types that src/'s df* files name, and
// dfTweenFloat and dfTweenVector3, which really tween a member of a component frame by frame.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class dfControl : MonoBehaviour { }
public class dfPanel : dfControl { }
public class dfList<T> { }
public class dfRenderData { }
public class dfTouchInfo { }
public class dfGestureBase : MonoBehaviour { }
public class dfTouchEventArgs { }
public class dfDragEventArgs { }
public class dfFocusEventArgs { }
public class dfKeyEventArgs { }
public class dfMouseEventArgs { }

[AttributeUsage(AttributeTargets.All)]
public class dfEventCategoryAttribute : Attribute
{
	public dfEventCategoryAttribute(string category) { }
}

public enum dfTweenLoopType { Once = 0 }

/// <summary>A member (field or property) of a component, by name.</summary>
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;

	public void SetValue(object value)
	{
		Type type = Component.GetType();
		PropertyInfo property = type.GetProperty(MemberName);
		if (property != null)
		{
			property.SetValue(Component, value);
		}
		else
		{
			type.GetField(MemberName).SetValue(Component, value);
		}
	}
}

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract bool IsPlaying { get; }
	public abstract void Play();
}

/// <summary>Sets Target from StartValue to EndValue along AnimationCurve, frame by frame while enabled.</summary>
public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public dfComponentMemberInfo Target;
	public T StartValue;
	public T EndValue;
	public AnimationCurve AnimationCurve = AnimationCurve.Linear(0, 0, 1, 1);
	public dfTweenLoopType LoopType = dfTweenLoopType.Once;
	Coroutine running;

	public override bool IsPlaying { get { return running != null; } }

	public override void Play()
	{
		StopCoroutine(running);
		running = null;
		running = StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		float length = AnimationCurve.keys[AnimationCurve.length - 1].time;
		float elapsed = 0;
		while (true)
		{
			if (enabled)
			{
				Target.SetValue(Lerp(StartValue, EndValue, AnimationCurve.Evaluate(Mathf.Min(elapsed, length))));
				if (elapsed >= length)
				{
					break;
				}
				elapsed += Time.deltaTime;
			}
			yield return null;
		}
		running = null;
	}

	protected abstract T Lerp(T from, T to, float t);
}

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override float Lerp(float from, float to, float t) { return from + (to - from) * t; }
}

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
	protected override Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from + (to - from) * t; }
}

public static class dfNumberExtensions
{
	/// <summary>Rounds to the nearest multiple of step.</summary>
	public static float RoundToNearest(this float value, float step)
	{
		return Mathf.Round(value / step) * step;
	}
}
