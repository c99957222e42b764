// Stand-in of the Unity engine (not Unity's code): UnityEvent with listeners added in code and
// calls set up as part of an object (the Inspector's), which copies of the object keep.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		readonly List<Call> calls = new List<Call>();

		sealed class Call
		{
			internal Object target;
			internal string method;
			internal object argument;
		}

		public void AddListener(UnityAction call) { listeners.Add(call); }

		// Host side: a call as the Inspector sets it up, a method of a component by name.
		public void AddPersistentListener(MonoBehaviour target, string methodName, object argument = null)
		{
			calls.Add(new Call { target = target, method = methodName, argument = argument });
		}

		public void Invoke()
		{
			foreach (Call call in calls.ToList())
			{
				object[] args = call.argument == null ? null : new[] { call.argument };
				var method = Host.FindMethod(call.target.GetType(), call.method, args == null ? 0 : 1);
				Host.Call(() => method.Invoke(call.target, args));
			}
			foreach (UnityAction listener in listeners.ToList()) Host.Call(() => listener());
		}

		internal T CloneFor<T>(Dictionary<Object, Object> map) where T : UnityEvent, new()
		{
			var copy = new T();
			foreach (Call call in calls)
			{
				Object to;
				copy.calls.Add(new Call { target = map.TryGetValue(call.target, out to) ? to : call.target, method = call.method, argument = call.argument });
			}
			return copy;
		}
	}
}
