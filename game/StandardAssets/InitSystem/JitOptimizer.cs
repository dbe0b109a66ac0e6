/*
 * Walks every loaded assembly and type and asks the runtime to prepare each declared method ahead
 * of use, then reports success. Abstract methods and methods with open generic parameters are
 * skipped, since they have no single concrete body to prepare.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandardAssets.InitSystem
{
	[CreateAssetMenu(menuName = "StandardAssets/InitSystem/JitOptimizer")]
	sealed class JitOptimizer : InitializableSystem
	{
		public override event Action<bool> InitCompleteEvent = delegate {};
		public override event Action<float> ProgressChangedEvent = delegate {};

		public override void Init ()
		{
			Array.ForEach (AppDomain.CurrentDomain.GetAssemblies(), x => PreJitAll(x));			
			
			InitCompleteEvent (true);
		}
		
		static void PreJitAll (Assembly assembly)
		{
			Array.ForEach (assembly.GetTypes(), x => PreJitAllMethods(x));
		}

		static void PreJitAllMethods (Type type)
		{
			// DeclaredOnly keeps inherited methods from being prepared again for every derived
			// type.
			const BindingFlags bindingFlags =   BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.NonPublic | 
											BindingFlags.Public | BindingFlags.Static; 
			Array.ForEach (Array.FindAll (type.GetMethods(bindingFlags), x => !x.IsAbstract && !x.ContainsGenericParameters),
				x => RuntimeHelpers.PrepareMethod(x.MethodHandle));
		}
	}
}
