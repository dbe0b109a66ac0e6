/*
 * Brings a data container in line with the subclass's default components. Each default type
 * missing from the container is added with its default instance, and stored types are kept as they
 * are. Stored types that are absent from the defaults are removed, and then success is reported.
 */
using System;
using System.Collections.Generic;
using StandardAssets.InitSystem;
using UnityEngine;

namespace StandardAssets.DataContainer
{
	[CreateAssetMenu(menuName = "StandardAssets/InitSystem/ComponentsInitializer")]
	public abstract class ComponentsInitializer : InitializableSystem
	{
		[SerializeField]
		private DataConteinerBase dataContainer;
		
		public override event Action<bool> InitCompleteEvent = delegate {};
		public override event Action<float> ProgressChangedEvent = delegate {};

		protected abstract List<IDataComponent> GetDefaultComponents();

		public override void Init()
		{
			List<IDataComponent> componentsList = GetDefaultComponents();
			
			foreach (var component in componentsList)
			{
				if (dataContainer.GetComponent(component.GetType()) == null)
				{
					dataContainer.SetComponent(component);
				}
			}

			var defaultTypes = componentsList.ConvertAll(x => x.GetType());
			// dataTypes returns a new list, so removing components while iterating over it does
			// not disturb the loop.
			foreach(var type in dataContainer.dataTypes)
			{
				if (!defaultTypes.Contains(type))
				{
					dataContainer.RemoveComponent(type);
				}
			}
			
			InitCompleteEvent(true);
		}
	}
}
