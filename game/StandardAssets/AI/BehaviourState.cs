/*
 * Base for states run by BehaviourSM; by default every hook does nothing and both update hooks
 * return null, which keeps the state unchanged.
 */
using UnityEngine;

namespace StandardAssets.AI
{
	public abstract class BehaviourState<T> : ScriptableObject
	{
		public virtual void OnExit(T data)
		{
		} 

		public virtual void OnEnter (T data)
		{
		}

		public virtual BehaviourState <T> OnUpdate (T data)
		{
			return null;
		}
		
		public virtual BehaviourState <T> OnFixedUpdate (T data)
		{
			return null;
		}
	}
}
