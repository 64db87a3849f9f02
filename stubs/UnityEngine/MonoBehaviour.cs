// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of every game script, with Invoke scheduling and coroutines
// run by the frame loop in Engine.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, time, -1F)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}
}
