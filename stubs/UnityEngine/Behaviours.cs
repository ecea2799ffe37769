// Stand-in for Unity: Behaviour, MonoBehaviour and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField] private bool mEnabled = true;
		internal bool awoken, enableCalled, started;

		/// <summary>OnEnable/OnDisable follow at once while the object is active in the hierarchy.</summary>
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (!value) Engine.Disable(this);
				else if (!destroyed && gameObject.activeInHierarchy) Engine.Wake(this);
			}
		}

		/// <summary>True between OnEnable and OnDisable.</summary>
		public bool isActiveAndEnabled { get { return enableCalled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield at once; then it goes on frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		internal void StopCoroutine(Coroutine co)
		{
			if (co != null) co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines) {
				if (co.owner == this) co.done = true;
			}
		}

		/// <summary>Calls the named method, private ones too, after time seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, time = Time.time + time });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running routine. A yielded IEnumerator runs inside it; a yielded Coroutine is waited for.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		private int mResumeFrame;
		private float mWakeTime;
		private Coroutine mWaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			mStack.Push(routine);
		}

		internal bool ready
		{
			get { return Engine.frame >= mResumeFrame && Time.time + 1e-5f >= mWakeTime && (mWaitFor == null || mWaitFor.done); }
		}

		internal void Step()
		{
			while (!done) {
				IEnumerator top = mStack.Peek();
				bool more = false;
				Engine.Guard(() => more = top.MoveNext());
				if (!more) {
					mStack.Pop();
					done |= mStack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					mStack.Push(nested);
					continue;
				}
				mResumeFrame = Engine.frame + 1;
				mWakeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				mWaitFor = y as Coroutine;
				return;
			}
		}
	}
}
