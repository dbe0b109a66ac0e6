/*
 * Drives a state machine on a component: every Update and FixedUpdate pass the subclass's data to
 * the current state, and the state it returns, if any, takes over.
 */
using UnityEngine;

namespace StandardAssets.AI
{
	public abstract class BehaviourSM<T, K> : MonoBehaviour where T: BehaviourState<K>
	{
		[SerializeField]
		private T startState;
		private T _state;

		protected abstract K data { get; }

		private void Awake ()
		{
			if (!startState)
			{
				ErrorControl.FailGame("Null startState ref");
			}

			_state = startState;
			
			AwakeInternal ();
		}

		protected virtual void AwakeInternal ()
		{
		
		}
		
		protected T state
		{
			get
			{
				return _state;
			}
			set
			{
				// A null result from a state's update hook lands here, so the current state keeps
				// running and neither OnExit nor OnEnter is called.
				if (!value)
				{
					return;
				}

				_state.OnExit(data);
				_state = value;
				_state.OnEnter(data);
			}
		}

		private void Update()
		{
			state = (T) state.OnUpdate(data);
		}
		
		private void FixedUpdate ()
		{
			state = (T) state.OnFixedUpdate(data);
		}
	}
}
