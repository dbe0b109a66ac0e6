/*
 * Stores the component dictionary as BinaryFormatter bytes, base64-encoded, under one PlayerPrefs
 * key. Loading returns null when the key is absent, the text is not valid base64 or
 * deserialization fails. Each failure is logged, and the base class treats the null as empty
 * storage. The static constructor sets a Mono environment variable before the class is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace StandardAssets.DataContainer
{
	[CreateAssetMenu(menuName = "StandardAssets/DataContainer/LocalDataContainer")]
	sealed class LocalDataContainer : DataConteinerBase
	{
		static LocalDataContainer()
		{
			Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER","yes");
		}
		
		protected override Dictionary<Type, IDataComponent> LoadData()
		{
			var rawdata = LocalSaveSystem.LoadData();
			if (rawdata == null)
			{
				return null;
			}
			
			Dictionary<Type, IDataComponent> componentsDict = null;
			try
			{
				using (var stream = new MemoryStream(rawdata))
				{
					// A payload of any other type becomes null through as, which the base class
					// treats as empty storage.
					componentsDict = new BinaryFormatter().Deserialize( stream ) as Dictionary<Type, IDataComponent>;
				}
			}
			catch ( ArgumentNullException e )
			{
				Debug.LogException(e);
			}
			catch ( SerializationException e )
			{
				Debug.LogException(e);
			}
			catch ( EndOfStreamException e )
			{
				Debug.LogException(e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}

			return componentsDict;
		}

		protected override void SaveData(Dictionary<Type, IDataComponent> componentsDict)
		{
			byte[] rawdata = null;
			try
			{
				using (var stream = new MemoryStream ()) 
				{
					new BinaryFormatter ().Serialize (stream, componentsDict);
					// The bytes are fully produced before anything is saved, so a serialization
					// error leaves the stored value untouched; only argument-null and
					// serialization exceptions are caught here, and others reach the caller.
					rawdata = stream.ToArray ();
				}
			
				LocalSaveSystem.SaveData (rawdata);
			}
			catch (ArgumentNullException e)
			{
				Debug.LogException(e);
			}
			catch (SerializationException e)
			{
				Debug.LogException(e);
			}
		}
	}
	
	static class LocalSaveSystem
	{
		private const string SaveName = "GameSave";

		public static void SaveData (byte[] data)
		{
			// Base64 turns the binary data into text that PlayerPrefs can store as a string.
			var stringData = Convert.ToBase64String ( data );

			PlayerPrefs.SetString ( SaveName, stringData );
		}
		
		public static byte[] LoadData ()
		{
			if (!PlayerPrefs.HasKey(SaveName))
			{
				return null;
			}

			byte[] rawdata = null;
			try
			{
				rawdata = Convert.FromBase64String(PlayerPrefs.GetString(SaveName));
			}
			catch (FormatException e)
			{
				Debug.LogException(e);
			}
			
			return rawdata;
		}
	}
}
