/*
 * Wraps PlayerPrefs as a string key-value store: JSON values are turned into text with ToString
 * before saving and parsed back on read, and getGUID keeps one generated identifier under a fixed
 * key.
 */
using System;
using UnityEngine;
using SimpleJSON;

namespace AppFrameWork
{
	public static class LocalStorage {

		public static void setItem( string key, JSONArray value )
		{
			setItem( key, value.ToString() );
		}

		public static void setItem(string key, JSONClass value) {
			setItem(key, value.ToString());
		}

		public static void setItem(string key, JSONNode value) {
			setItem(key, value.ToString());
		}

		public static void setItem(string key, string value) {
			PlayerPrefs.SetString(key, value);
		}

		public static JSONClass getItem( string key ) {
			if( PlayerPrefs.HasKey( key ) ) {
				// Returns the stored JSON's object form; a missing key yields null rather than an
				// empty object.
				var json = JSON.Parse(PlayerPrefs.GetString(key));
				return json.AsObject;
			}
			return null;
		}

		public static string getItemToStr(string key) {
			string value = null;
			if( PlayerPrefs.HasKey( key ) ) {
				value = PlayerPrefs.GetString(key);
			}

			return value;
		}

		public static void removeItem(string key) {
			if( PlayerPrefs.HasKey( key ) ) {
				PlayerPrefs.DeleteKey( key );
			}
		}

		public static bool hasItem(string key) {
			return PlayerPrefs.HasKey(key);
		}

		public static string getGUID()
		{
			var guid = getItemToStr( "_GUID_" );
			if( guid == null ) {
				// Format "N" gives 32 hex digits without hyphens; it is saved so later calls
				// return the same value until the key is removed.
				guid = System.Guid.NewGuid().ToString("N");
				setItem("_GUID_", guid);
			}

			return guid;
		}
	}
}
