// Stand-in for the Unity engine: uGUI components (UnityEngine.UI) and their events
// (UnityEngine.Events). Plain components with the members the scripts use. AddPersistentListener
// plays the part of the inspector's wiring: a target object, a method name and an optional fixed
// argument, so that a copy made by Instantiate calls into the copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object[] arguments;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public List<PersistentCall> calls;
		[NonSerialized] protected List<Delegate> listeners;

		public void AddPersistentListener(Object target, string methodName, params object[] arguments)
		{
			(calls ?? (calls = new List<PersistentCall>())).Add(new PersistentCall { target = target, methodName = methodName, arguments = arguments });
		}

		protected void Add(Delegate d) { (listeners ?? (listeners = new List<Delegate>())).Add(d); }

		protected void InvokeAll(object[] eventArguments)
		{
			foreach (PersistentCall call in (calls ?? new List<PersistentCall>()).ToArray())
			{
				if (call.target == null) continue;
				object[] args = call.arguments.Length > 0 ? call.arguments : eventArguments;
				MethodInfo m = Find(call.target.GetType(), call.methodName, args) ?? Find(call.target.GetType(), call.methodName, new object[0]);
				if (m == null) continue;
				try { m.Invoke(call.target, m.GetParameters().Length == 0 ? null : args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			foreach (Delegate d in (listeners ?? new List<Delegate>()).ToArray()) d.DynamicInvoke(eventArguments);
		}

		static MethodInfo Find(Type type, string name, object[] args)
		{
			return type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == name &&
				m.GetParameters().Length == args.Length &&
				m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { InvokeAll(new object[0]); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		/// <summary>
		/// Unity's Dropdown keeps its value within the options and calls onValueChanged only when
		/// the value changes. This stub does neither: any number is stored, and every set calls the
		/// event.
		/// </summary>
		int current;

		/// <summary>A pick (by the host) calls onValueChanged, also for the option already shown.</summary>
		public int value { get { return current; } set { current = value; onValueChanged.Invoke(value); } }
		public void ClearOptions() { options.Clear(); }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public float minValue, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		public Text textComponent;
		public SubmitEvent onEndEdit = new SubmitEvent();
		string current = "";

		public string text
		{
			get { return current; }
			set { current = value ?? ""; if (textComponent != null) textComponent.text = current; }
		}
	}
}
