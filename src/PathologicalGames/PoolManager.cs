using UnityEngine;


namespace PathologicalGames
{
    /// <summary>
    /// The static class containing all the Spawn Pools. This is the entry point
    /// into this library.
    /// </summary>
    public static class PoolManager
    {
        
        /// <summary>
        /// All Spawn Pools
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    } 
    
}
