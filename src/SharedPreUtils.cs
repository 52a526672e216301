/*
 * Lazily created singleton wrapping PlayerPrefs reads and writes by key.
 */
using UnityEngine;
using System;
using System.Text;

public class SharedPreUtils {
	public static SharedPreUtils instance;

	public static SharedPreUtils GetInstance(){
		if (instance == null) {
			instance = new SharedPreUtils ();
		}
		return instance;
	}

	public string getstring(string key){
	
		// A missing key reads as the string "0", not as empty.
		return PlayerPrefs.GetString (key, "0");
	}

	public void putstring(string key, string value){
		PlayerPrefs.SetString (key, value);
	}

	public void putFloat(string key, float value){
		PlayerPrefs.SetFloat (key, value);
	}

	public void putInt(string key, int value){
		PlayerPrefs.SetInt (key, value);
	}

	public bool getBool(string key, bool def){
		// Booleans are stored as int 1 or 0; any non-zero value reads back as true.
		return Convert.ToBoolean(PlayerPrefs.GetInt (key, def ? 1 : 0));
	}

	public void remove(string key){
		PlayerPrefs.DeleteKey (key);
	}

	public float getFloat(string key, int def){
		return PlayerPrefs.GetFloat (key, def);
	}

	public int getInt(string key, int def){
		return PlayerPrefs.GetInt (key, def);
	}
}
