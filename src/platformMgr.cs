/*
 * Gives lazy, process-wide access to one platformBase, created on the first use of Instance. The
 * MonoBehaviour itself holds no state beyond that static field.
 */
using UnityEngine;

public class platformMgr : MonoBehaviour
{
	private static platformBase _instance;
    public static platformBase Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new platformBase();
            }
            return _instance;
        }
    }
}
