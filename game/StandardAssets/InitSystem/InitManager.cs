/*
 * Initializes a list of systems one after another, starting each one only after the previous one
 * reports success, and reports overall progress and the final result. A failure stops the chain
 * and reports false; an empty list completes at once with true. Calling Init while a run is in
 * progress goes to ErrorControl.FailGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandardAssets.InitSystem
{
	[CreateAssetMenu(menuName = "StandardAssets/InitSystem/InitManager")]
	sealed class InitManager : InitializableSystem
	{
		public override event Action<bool> InitCompleteEvent = delegate {};
		public override event Action<float> ProgressChangedEvent = delegate {};
		
		[SerializeField]
		private List<InitializableSystem> systemsList = new List<InitializableSystem>();
		[NonSerialized]
		private bool initStartFlag;
		[NonSerialized]
		private int systemNum;
		
		public override void Init()
		{
			if (initStartFlag)
			{
				ErrorControl.FailGame("Init system busy!");
			}
			
			initStartFlag = true;
			
			InitInternal();
		}
		
		private void InitInternal ()
		{
			ProgressChangedHandler(0);

			if (systemNum < systemsList.Count)
			{
				systemsList[systemNum].InitCompleteEvent += SystemInitHandler;
				systemsList[systemNum].ProgressChangedEvent += ProgressChangedHandler;
				systemsList[systemNum].Init ();
			}
			else
			{
				CompleteInit (true);
			}
		}

		private void ProgressChangedHandler(float complete)
		{
			complete = VarRange.GetInRange (0f, 1f, complete);
			
			// Progress is the finished systems plus the current system's share, divided by the
			// count: with 4 systems and system 1 at 0.5, the result is (1 + 0.5) / 4 = 0.375.
			float progress = systemsList.Count == 0 ? 1 : (systemNum + complete) / systemsList.Count;
			ProgressChangedEvent.Invoke (progress);
		}

		private void SystemInitHandler (bool result)
		{

			// The handlers are removed before moving on, so running the chain again does not
			// subscribe twice.
			systemsList[systemNum].InitCompleteEvent -= SystemInitHandler;
			systemsList[systemNum].ProgressChangedEvent -= ProgressChangedHandler;
			
			if (result)
			{
				systemNum++;
				InitInternal ();
			}
			else
			{
				CompleteInit (false);
			}
		}

		private void CompleteInit (bool state)
		{
			initStartFlag = false;
			systemNum = 0;
			InitCompleteEvent(state);
		}
	}
}
