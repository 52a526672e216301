/*
 * Keeps named PathologicalGames SpawnPool instances in a lazily created singleton map and builds
 * per-prefab pools, spawning, despawning and simple texture, material and audio clip caches on top
 * of them. A spawn pool must be in the map, added by AddSpawnPool or by the CreatePrefabPool
 * overload that takes dontDestroyOnLoad, before the other CreatePrefabPool paths, the preload
 * helpers or SpawnByPath can register prefabs in it. Prefabs are loaded from Resources and
 * registered under their GameObject name, by default with one preloaded instance and culling above
 * ten. The SpawnByPath methods try a spawn first and, on a miss, register the prefab and retry
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


namespace AppFrameWork {
	/// <summary>
	/// SpawnPoolManager 对象池
	/// </summary>
	public class SpawnPoolManager {
		//单例
		private static SpawnPoolManager _instance;
		public static SpawnPoolManager Instance {
			get {
				if( _instance == null ) {
					_instance = new SpawnPoolManager();
					_instance.Init();
				}
				return _instance;
			}
		}
		// 对象池
		public Dictionary<string, SpawnPool> m_mapPool = new Dictionary<string, SpawnPool>();

		public void Init()
		{
		}

		/// <summary>
		/// Returns true both when a new pool is created and when the name is already known; an
		/// existing pool is left unchanged, so a different dontDestroyOnLoad value has no effect.
		/// </summary>
		public bool AddSpawnPool( string spawnPoolName, bool dontDestroyOnLoad )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true ) {
				return true;
			}
			var spawnPool = PoolManager.Pools.Create( spawnPoolName );
			spawnPool.dontDestroyOnLoad = dontDestroyOnLoad;

			if( m_mapPool.ContainsKey( spawnPoolName ) == true ) {
				m_mapPool[spawnPoolName].Clear();
				m_mapPool[spawnPoolName] = spawnPool;
				return true;
			}
			m_mapPool.Add( spawnPoolName, spawnPool );

			return true;
		}

		/// <summary>
		/// Does nothing for names not in this map, so pools created directly through PoolManager
		/// are not destroyed here.
		/// </summary>
		public void RemoveSpawnPool( string spawnPoolName )
		{
			if( ContainsSpawnPool( spawnPoolName ) == false ) {
				return;
			}
			PoolManager.Pools.Destroy( spawnPoolName );
			m_mapPool.Remove( spawnPoolName );
		}

		public bool ContainsSpawnPool( string spawnPoolName )
		{
			return m_mapPool.ContainsKey( spawnPoolName );
		}

		//一次性全部读取
		public void onPreloadRes( string spawnPoolName, string path, bool debug = false )
		{
			// Every asset under path is tried; assets that are not GameObjects are skipped, and
			// each prefab gets one preloaded instance and a cull limit of 10.
			var objs = Resources.LoadAll( path );
			foreach( var obj in objs ) {
				if( debug ) {
					GameUtility.Log( obj.name );
				}
				var gameObj = obj as GameObject;
				if( gameObj != null ) {
					this.CreatePrefabPool( spawnPoolName, gameObj, 1, 10 );
				}
			}
		}

		//对一组进行读取
		public void onPreloadArray( string spawnPoolName, string path, string[] names, bool debug = false )
		{
			// Paths are joined by plain concatenation, so path needs its own trailing separator,
			// e.g. "Prefabs/" plus "Arrow" loads "Prefabs/Arrow"; an entry that fails to load is
			// skipped.
			int count = names.Length;
			for( int i = 0; i < count; ++i ) {
				if( debug ) {
					GameUtility.Log( path + names[i] );
				}
				var gameObj = Resources.Load( path + names[i] ) as GameObject;
				if( gameObj != null ) {
					this.CreatePrefabPool( spawnPoolName, gameObj, 1, 10 );
				}
			}
		}

		/// <summary>
		/// Creates the prefab pool.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="name">Name.</param>
		public void onPreloadPrefab( string spawnPoolName, string path, string name, int preloadAmount = 1, int cullAbove = 10 )
		{
			// A prefab that is missing or is not a GameObject is skipped without a log.
			var gameObj = Resources.Load( path + name ) as GameObject;
			if( gameObj != null ) {
				this.CreatePrefabPool( spawnPoolName, gameObj, preloadAmount, cullAbove );
			}
		}

		public bool CreatePrefabPool( string spawnPoolName, GameObject obj, int preloadAmount = 1, int cullAbove = 10 )
		{
			if( obj == null ) {
				return false;
			}

			// The cull limit is never below the preload count: preloadAmount 15 with cullAbove 10
			// becomes a limit of 15.
			cullAbove = Mathf.Max( cullAbove, preloadAmount );

			//UI一定垮场景的吗? 只有未来判断了
			PrefabPool prefabPool = new PrefabPool( obj.transform );
			prefabPool.preloadAmount = preloadAmount; //预加载的数量
			prefabPool.preloadTime = true; //是否预加载 Whether to prealocate on scene load.
			prefabPool.preloadFrames = 1; //Number of frames to deley prealoading.
			prefabPool.preloadDelay = 0f; //Delay before preloading the instances? Maybe be useful with async preloading later
			prefabPool.cullDespawned = true; //是否回收超出的  
			prefabPool.cullAbove = cullAbove; //回收的数量
			prefabPool.cullDelay = 10; //清理的延迟, old witless instances destroyed after this seconds
			prefabPool.cullMaxPerPass = 2; //回收时一次回收多少, Limit of instances to destroy per pass

			// Goes to the overload that requires the spawn pool to exist already, so this returns
			// false if spawnPoolName was never added.
			return this.CreatePrefabPool( spawnPoolName, prefabPool );
		}

		public bool CreatePrefabPool( string spawnPoolName, bool dontDestroyOnLoad, PrefabPool prefabPool )
		{
			//先创建一个Pool
			if( this.ContainsSpawnPool( spawnPoolName ) == false ) {
				// Unlike the two-argument overload, this one creates the spawn pool on demand.
				this.AddSpawnPool( spawnPoolName, dontDestroyOnLoad );
			}
			var spawnPool = m_mapPool[spawnPoolName];
			// Prefab pools are keyed by prefab name; registering a second prefab with the same
			// name returns false and keeps the first.
			if( spawnPool.prefabPools.ContainsKey( prefabPool.prefab.name ) == true ) {
				return false;
			}
			spawnPool.CreatePrefabPool( prefabPool );
			spawnPool._perPrefabPoolOptions.Add( prefabPool );

			return true;
		}

		public bool CreatePrefabPool( string spawnPoolName, PrefabPool prefabPool )
		{
			if( this.ContainsSpawnPool( spawnPoolName ) == false ) {
				return false;
			}
			var spawnPool = m_mapPool[spawnPoolName];
			if( spawnPool.prefabPools.ContainsKey( prefabPool.prefab.name ) == true ) {
				return false;
			}
			spawnPool.CreatePrefabPool( prefabPool );
			spawnPool._perPrefabPoolOptions.Add( prefabPool );

			return true;
		}

		//检查Pool中是否存在
		public bool Contains( string spawnPoolName, string prefabPoolName )
		{
			// The short-circuit keeps the dictionary lookup from running when the spawn pool is
			// unknown.
			return ContainsSpawnPool( spawnPoolName ) && m_mapPool[spawnPoolName].prefabPools.ContainsKey( prefabPoolName );
		}

		//对象池生成
		public Transform SpawnByPath( string spawnPoolName, Transform prefab )
		{
			// A null first try means the spawn pool or the prefab pool is missing; the retry still
			// returns null if the spawn pool itself was never added, because registration then
			// fails.
			var trans = Spawn( spawnPoolName, prefab );
			if( trans == null ) {
				this.CreatePrefabPool( spawnPoolName, prefab.gameObject, 1, 10 );
				trans = Spawn( spawnPoolName, prefab );
			}

			return trans;
		}

		//生成对象池对象
		public Transform SpawnByPath( string spawnPoolName, Transform prefab, Vector3 pos, Quaternion rot )
		{
			var trans = Spawn( spawnPoolName, prefab, pos, rot );
			if( trans == null ) {
				this.CreatePrefabPool( spawnPoolName, prefab.gameObject, 1, 10 );
				trans = Spawn( spawnPoolName, prefab, pos, rot );
			}

			return trans;
		}

		//生成对象池对象
		public Transform Spawn( string spawnPoolName, Transform prefab )
		{
			// Lookup is by the prefab's GameObject name, so a different prefab with the same name
			// spawns from the existing pool.
			if( ContainsSpawnPool( spawnPoolName ) == true && m_mapPool[spawnPoolName].prefabPools.ContainsKey( prefab.gameObject.name ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefab );
			}
			return null;
		}

		//生成对象池对象
		public Transform Spawn( string spawnPoolName, Transform prefab, Transform parent )
		{
			// This overload and the AudioSource one skip the prefab-pool check and pass straight
			// to the SpawnPool.
			if( ContainsSpawnPool( spawnPoolName ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefab, parent );
			}
			return null;
		}

		//生成对象池对象
		public Transform SpawnByPath( string spawnPoolName, string path, string prefabName )
		{
			// The retry finds the new pool only when the loaded asset's name equals prefabName.
			var trans = Spawn( spawnPoolName, prefabName );
			if( trans == null ) {
				onPreloadPrefab( spawnPoolName, path, prefabName, 1, 10 );
				trans = Spawn( spawnPoolName, prefabName );
			}

			return trans;
		}

		//生成对象池对象
		public Transform Spawn( string spawnPoolName, string prefabName )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true && m_mapPool[spawnPoolName].prefabPools.ContainsKey( prefabName ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefabName );
			}
			return null;
		}

		//生成对象池对象
		public AudioSource Spawn( string spawnPoolName, AudioSource prefab )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefab );
			}
			return null;
		}

		//对多个音效同时进行加载
		private Dictionary<string, AudioClip> m_audioClips = new Dictionary<string, AudioClip>();

		//加载音效文件
		public void LoadAudioClips( string path, bool debug = false )
		{
			var objs = Resources.LoadAll<AudioClip>( path );
			foreach( var obj in objs ) {
				if( debug ) {
					GameUtility.Log( obj.name );
				}
				// Clips are keyed by name only, so a later clip with the same name from another
				// path replaces the earlier one.
				m_audioClips[obj.name] = obj;
			}
		}

		public AudioClip Spawn_AudioClip( string prefabName )
		{
			if( m_audioClips.ContainsKey( prefabName ) == true ) {
				return m_audioClips[prefabName];
			}
			return null;
		}

		//生成对象池对象
		public Transform Spawn( string spawnPoolName, Transform prefab, Vector3 pos, Quaternion rot )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true && m_mapPool[spawnPoolName].prefabPools.ContainsKey( prefab.gameObject.name ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefab, pos, rot );
			}

			return null;
		}

		//生成对象池对象
		public Transform SpawnByPath( string spawnPoolName, string path, string prefabName, Vector3 pos, Quaternion rot )
		{
			var trans = Spawn( spawnPoolName, prefabName, pos, rot );
			if( trans == null ) {
				onPreloadPrefab( spawnPoolName, path, prefabName, 1, 10 );
				trans = Spawn( spawnPoolName, prefabName, pos, rot );
			}

			return trans;
		}

		//生成对象池对象
		public Transform Spawn( string spawnPoolName, string prefabName, Vector3 pos, Quaternion rot )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true && m_mapPool[spawnPoolName].prefabPools.ContainsKey( prefabName ) == true ) {
				return m_mapPool[spawnPoolName].Spawn( prefabName, pos, rot );
			}

			return null;
		}

		//对象池入库
		public bool Despawn( string spawnPoolName, Transform instance )
		{
			// Instances not spawned by this pool are left alone and reported with false.
			if( ContainsSpawnPool( spawnPoolName ) == true && m_mapPool[spawnPoolName].IsSpawned( instance ) == true ) {
				m_mapPool[spawnPoolName].Despawn( instance );
				return true;
			}
			return false;
		}

		//全部回收
		public void DespawnAll( string spawnPoolName )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true ) {
				m_mapPool[spawnPoolName].DespawnAll();
			}
			// The audio clip cache is emptied on every call, even when the pool name is unknown;
			// Clear does the same.
			m_audioClips.Clear();
		}

		//清空所有
		public void Clear( string spawnPoolName )
		{
			if( ContainsSpawnPool( spawnPoolName ) == true ) {
				m_mapPool[spawnPoolName].Clear();
			}
			m_audioClips.Clear();
		}

		//加载图片
		public Texture LoadTexture( string path, string name )
		{
			// Results are cached under path plus "/" plus name; a failed load is not cached, so
			// each later call loads again and logs again.
			if( m_textures.ContainsKey( path + "/" + name ) == true ) {
				return m_textures[path + "/" + name];
			}

			Texture texture = Resources.Load( path + "/" + name ) as Texture;
			if( texture == null ) {
				Debug.LogError( "Error : Load Texture is Error PathName=>" + path + "/" + name );
				return null;
			}
			m_textures.Add( path + "/" + name, texture );

			return texture;
		}

		//加载材质
		public Material LoadMaterial( string path, string name )
		{
			if( m_materials.ContainsKey( path + "/" + name ) == true ) {
				return m_materials[path + "/" + name];
			}

			Material material = Resources.Load( path + "/" + name ) as Material;
			if( material == null ) {
				Debug.LogError( "Error : Load Material is Error PathName=>" + path + "/" + name );
				return null;
			}
			m_materials.Add( path + "/" + name, material );

			return material;
		}

		/// <summary>
		/// Caches filled by LoadTexture and LoadMaterial; no method here removes their entries.
		/// </summary>
		private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		private Dictionary<string, Material> m_materials = new Dictionary<string, Material>();
	}
}
