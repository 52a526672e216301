/*
 * On Start, applies order either to this object's own Canvas, added if absent with sorting
 * override on, or to every child Renderer's sorting order.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
	[SerializeField]
	public bool isUI = true;

	[SerializeField]
	public int order;

	void Start()
	{
		if (isUI)
		{
			Canvas c = GetComponent<Canvas>();
			if (c == null)
				c = gameObject.AddComponent<Canvas>();
			c.overrideSorting = true;
			c.sortingOrder = order;
		}
		else
		{
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach (var r in renderers)
			{
				r.sortingOrder = order;
			}
		}
        
    }
}
