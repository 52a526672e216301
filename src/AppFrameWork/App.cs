/*
 * Static facade over the framework's singletons, plus one-time startup and scene switching. Init
 * creates the GameRes spawn pool, loads the Sound clips, sets HTTP debug mode from GlobalConfig,
 * initialises the game table and seeds the random helper. checkInit hands a callback to
 * GlobalTable.checkInit, and LoadSceneAsync runs EventManager.offAll, an optional garbage
 * collection, then the asynchronous load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

namespace AppFrameWork
{
    public class App
    {
        public static i18n i18n { get { return i18n.Instance; } }

        public static UIManager UIManager { get { return UIManager.Instance; } }

        public static EventManager EventManager { get { return EventManager.Instance; } }

        public static SpawnPoolManager SpawnPoolManager { get { return SpawnPoolManager.Instance; } }

        public static GlobalTable GlobalTable { get { return GlobalTable.Instance; } }

        public static RandomUtils RandomUtils { get { return RandomUtils.Instance; } }

        public static Music Music { get { return Music.Instance; } }

        public static HttpScript Http { get { return HttpScript.Instance; } }

        public static AccountMgr AccountMgr { get { return AccountMgr.Instance; } }

        /// <summary>
        /// Set only after every step of Init has run, so an exception midway leaves it false and a
        /// later Init call repeats all the steps.
        /// </summary>
        private static bool s_bIsInit = false;

        public static void Init()
        {
            if (s_bIsInit) {
                return;
            }

            SpawnPoolManager.AddSpawnPool("GameRes", true);
            SpawnPoolManager.LoadAudioClips("Sound");

            Http.setDebug(GlobalConfig.IsDebug);
            GlobalTable.initGameTable();

            RandomUtils.initRandomSeed();

            s_bIsInit = true;
        }

        public static void checkInit(System.Action callback)
        {
            // callback is invoked inside the lambda, so a null callback fails only when
            // GlobalTable fires it, not at this call.
            GlobalTable.checkInit(()=>{
                callback();
            });
        }

        public static void LoadSceneAsync(string sceneName, bool gc=true)
        {
            EventManager.offAll();

            // Passing gc as false skips the full collection, which blocks until it finishes.
            if (gc) {
              System.GC.Collect();
            }
            SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
