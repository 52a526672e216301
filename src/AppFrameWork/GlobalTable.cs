/*
 * Loads every asset under the Resources "Json" folder into a lazily created singleton map of
 * parsed tables, keyed by asset name, and serves whole tables or single rows by id. Callers that
 * need the data go through checkInit, which runs the callback at once if loading has finished and
 * otherwise holds it until initGameTable completes. When GlobalConfig.isRemoteJson is set,
 * completion is reported only from the final callback of the GameUtility.asyncWhilst loop;
 * otherwise it is reported at the end of initGameTable. registerTable keeps the first table stored
 * under a name, while replaceTable overwrites it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace AppFrameWork
{
	/// <summary>
	/// GlobalTable 全局配置表
	/// </summary>
	public class GlobalTable
	{
		private static GlobalTable _instance;
		public static GlobalTable Instance {
			get {
				if( _instance == null ) {
					_instance = new GlobalTable();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Maps a table name to its parsed root node; the name is the asset name, so a file
		/// Json/Hero.json is stored under "Hero".
		/// </summary>
		private Dictionary<string,JSONNode> m_tableMap;
		private bool m_init;
		/// <summary>
		/// Only one pending callback is held; a second checkInit before loading finishes replaces
		/// the first.
		/// </summary>
		private Action m_callback;

		private GlobalTable()
		{
			m_tableMap = new Dictionary<string, JSONNode>();
		}

		public void checkInit( Action callback )
		{
			if( m_init == true ) {
				callback();
				return;
			}
			m_callback = callback;
		}

		public T LoadRes<T>( string path ) where T : UnityEngine.Object
		{
			return Resources.Load( path ) as T;
		}

		/// <summary>
		/// 从外部JSON文件中读取配置文件
		/// </summary>
		public void initGameTable()
		{
			var jsonfiles = Resources.LoadAll( "Json" );
			foreach( var jsonfile in jsonfiles ) {
				var textJson = jsonfile as TextAsset;
				var jsonObj = JSON.Parse( textJson.text );
				registerTable( jsonObj, textJson.name );
			}

			if( GlobalConfig.isRemoteJson ) {
				int count = 0;
				GameUtility.asyncWhilst(
					( check ) => {
						// Keeps the loop going while count is below the number of loaded files.
						check( count < jsonfiles.Length );
					},
					( next ) => {
						var textJson = jsonfiles[count];
						count++;
						next( false );
					},
					( error ) => {
						if( error == true ) {
							var textJson = jsonfiles[count] as TextAsset;
							App.UIManager.showMessageBox( "加载JSON文件错误 " + textJson.name, enMsgType.None );
						} else {
							m_init = true;
							if( m_callback != null ) {
								m_callback();
							}
						}
					} );

			} else {
				m_init = true;
				if( m_callback != null ) {
					m_callback();
				}
			}
		}

		/// <summary>
		/// 注册表
		/// </summary>
		/// <param name="data"></param>
		/// <param name="table"></param>
		public void registerTable( JSONNode data, string table )
		{
			if( m_tableMap.ContainsKey( table ) == true ) {
				return;
			}

			m_tableMap[table] = data;
		}

		/// <summary>
		/// 替换配置表
		/// </summary>
		/// <param name="data"></param>
		/// <param name="table"></param>
		public void replaceTable( JSONNode data, string table )
		{
			m_tableMap[table] = data;
		}

		/// <summary>
		/// 读取一张表
		/// </summary>
		/// <param name="table"></param>
		public JSONNode getTable( string table )
		{
			if( m_tableMap.ContainsKey( table ) == true ) {
				return m_tableMap[table];
			}

			return null;
		}

		/// <summary>
		/// 从配置表中根据id读取行记录
		/// </summary>
		/// <param name="table"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public JSONNode getTableData( string table, int id )
		{
			return getTableData( table, id.ToString() );
		}

		public JSONNode getTableData( string table, string id )
		{
			JSONNode jdata = getTable( table );
			if( jdata == null ) {
				Debug.LogError( "Error Table => " + table + "Is Not Have" );
				return null;
			}
			var obj = jdata.AsObject;
			if( obj == null ) {
				return null;
			}

			// A null id becomes the empty-string key; an int id arrives here as its decimal text,
			// so id 101 looks up key "101".
			return obj[id ?? ""];
		}

		public JSONArray getTableArray( string table, string id )
		{
			JSONNode jdata = getTable( table );
			if( jdata == null ) {
				Debug.LogError( "Error Table => " + table + "Is Not Have" );
				return null;
			}
			var obj = jdata.AsObject;
			if( obj == null ) {
				return null;
			}

			return obj[id ?? ""].AsArray;
		}
	}
}
