/*
 * Keeps data components keyed by their exact runtime type in storage that the subclass provides.
 * Every operation loads the whole dictionary, changes it and saves it back, so one component per
 * type is kept. A null load reads as an empty store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StandardAssets.DataContainer
{
	public abstract class DataConteinerBase : ScriptableObject
	{
		protected abstract void SaveData(Dictionary<Type, IDataComponent> componentsDict);
		protected abstract Dictionary<Type, IDataComponent> LoadData();
		
		public void SetComponent(IDataComponent dataComponent)
		{
			if (dataComponent != null)
			{
				var componentsDict = LoadDataInternal();
				var type = dataComponent.GetType();
				// Remove followed by Add replaces an existing entry of the same type instead of
				// throwing on a duplicate key.
				componentsDict.Remove(type);
				componentsDict.Add(type, dataComponent);
				
				SaveData(componentsDict);
			}
		}

		public T GetComponent<T>() where T: IDataComponent
		{
			return (T) GetComponent(typeof(T));
		}
		
		internal IDataComponent GetComponent (Type componentType)
		{
			IDataComponent component;
			var componentsDict = LoadDataInternal();
			// A type that is not stored leaves the component null, so lookups return null rather
			// than throwing.
			componentsDict.TryGetValue( componentType, out component);

			return component;
		}
		
		internal IEnumerable<Type> dataTypes
		{
			get { return LoadDataInternal().Keys.ToList();}
		}

		public void RemoveComponent<T>() where T : IDataComponent
		{
			RemoveComponent(typeof(T));
		}
		
		internal void RemoveComponent(Type componentType)
		{
			var componentsDict = LoadDataInternal();
			componentsDict.Remove(componentType);
			
			SaveData(componentsDict);
		}

		Dictionary<Type, IDataComponent> LoadDataInternal ()
		{
			return LoadData() ?? new Dictionary<Type, IDataComponent>();
		}
	}
}
