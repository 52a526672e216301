/*
 * Holds the keyword table and current language code in a lazily created singleton, raising
 * onLocalize on every language change so listeners refresh their text; onInitSystem needs the
 * StaticKeyword table already registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace AppFrameWork {
	/// <summary>
	/// i18n 语言包
	/// </summary>
	public class i18n {
		//单例
		private static i18n _instance;
		public static i18n Instance {
			get {
				if( _instance == null ) {
					_instance = new i18n();
				}
				return _instance;
			}
		}
		public delegate void LocalizeListenerDelegate ();
		public event LocalizeListenerDelegate onLocalize;

		private JSONClass languageData;
		private string language = "zh";
		/// <summary>
		/// List order defines the numeric language ids: zh is 0 and en is 1.
		/// </summary>
		private List<string> m_LanguageAry = new List<string>();

		public void onInitSystem()
		{
			m_LanguageAry.Add("zh");
			m_LanguageAry.Add("en");

			languageData = App.GlobalTable.getTable("StaticKeyword").AsObject;
			//获取最开始一般是本地语言
			setLanguage("en");
		}

		public void setLanguage(string value) {
			language = value;
			
			//调用所有UILocalize的更改
			if( this.onLocalize != null ) {
				this.onLocalize();
			}
		}

		public void setLanguage( int index )
		{
			setLanguage( m_LanguageAry[index] );
		}

		public int getLanguage()
		{
			// Returns -1 if the current code was set by string and is not in the list.
			return m_LanguageAry.IndexOf( language );
		}

		public string t(string key) {
			if( null != languageData ) {
				if( languageData.hasKey( key ) == true ) {
					// Replaces each two-backslash-plus-n sequence in the serialized text with a
					// real line break.
					return languageData[key][language].ToString().Replace("\\\\n", "\n");
				}
			}
			// A missing table or key returns the key itself.
			return key;
		}
	}
}
