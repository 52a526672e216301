/*
 * Lazily created shared object holding a debug flag and JSON GET and POST methods whose callbacks
 * take a bool and a SimpleJSON node.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace AppFrameWork
{
	public class HttpScript
	{
		static HttpScript _instance;
		bool m_bIsDebug;
		public static HttpScript Instance
		{
			get
			{
				return _instance != null ? _instance : (_instance = new HttpScript());
			}
		}

		public void setDebug(bool isDebug)
		{
			m_bIsDebug = isDebug;
		}

		public void getJson(string url, SimpleJSON.JSONClass formData, System.Action<bool, SimpleJSON.JSONNode> callback)
		{
		}


		public void postJson(string url, SimpleJSON.JSONClass formData, System.Action<bool, SimpleJSON.JSONNode> callback)
		{
		}
	}
}
