// Stand-in for Unity: UnityEngine.Events (UnityAction delegates and UnityEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// Runtime listeners only: unlike Unity, no persistent listeners set in the Inspector are kept
	/// or invoked.
	/// </summary>
	[Serializable]
	public class UnityEvent
	{
		private readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction call) { mListeners.Remove(call); }

		public void Invoke()
		{
			foreach (var call in mListeners.ToArray()) {
				call();
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { mListeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { mListeners.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (var call in mListeners.ToArray()) {
				call(arg0);
			}
		}
	}
}
