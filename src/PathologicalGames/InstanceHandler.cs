using UnityEngine;


namespace PathologicalGames
{
    /// <summary>
    /// An easy way to hook up any instantiate or destroy overrides to PGE. By
    /// defining event handlers at InstantiateDelegates or DestroyDelegates. 
    /// </summary>
    public static class InstanceHandler
    {
        public delegate GameObject InstantiateDelegate(GameObject prefab, Vector3 pos, Quaternion rot);
        /// <summary>
        /// A multicast delegate for instatiating instances for various classes in PGE.
        /// </summary>
        /// This is unified into one global override for ease of connecting external
        /// instance handling schemes to PGE.
        /// 
        /// If no hooks are provided then PGE defaults to Unity3Ds standard 
        /// Instantiate method.
        /// 
        /// Hook example:
        /// <code>
        ///    InstanceHandler.InstantiateDelegates += MyInstatiate;
        /// </code>
        public static InstantiateDelegate InstantiateDelegates;


        /// <summary>
        /// Internal use only! Instantiate any prefab using the global handler.
        /// </summary>
        /// <param name="prefab"></param>
        /// <param name="pos"></param>
        /// <param name="rot"></param>
        /// <returns></returns>
        internal static GameObject InstantiatePrefab(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            if (InstantiateDelegates != null)
            {
                return InstantiateDelegates(prefab, pos, rot);
            }
            else
            {
                return Object.Instantiate(prefab, pos, rot) as GameObject;
            }
        }


        /// <summary>
        /// A delegate for destroying instances for various classes in PGE.
        /// </summary>
        /// This is unified into one global override for ease of connecting any instance 
        /// managers to PGE.
        /// 
        /// If no hooks are added then PGE's default Instance Handler will be used.
        /// 
        /// Hook example:
        /// <code>
        ///    InstanceHandler.DestroyDelegates += MyDestroy;
        /// </code>
        public delegate void DestroyDelegate(GameObject instance);
        public static DestroyDelegate DestroyDelegates;


        /// <summary>
        /// Internal use only! Destroys the specified instance using the global handler.
        /// </summary>
        /// <param name="instance"></param>
		internal static void DestroyInstance(GameObject instance)
		{
			if (DestroyDelegates != null)
			{
				DestroyDelegates(instance);
			}
			else
			{
				Object.Destroy(instance);
			}
		}
	}
}
