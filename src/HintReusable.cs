/*
 * Pooled hint tile: an ImageReusable that also lazily finds and caches its HintView component.
 */
using UnityEngine;

[RequireComponent(typeof(HintView))]
public class HintReusable : ImageReusable
{
	[SerializeField]
	private HintView hintView;
	public HintView HintView
	{
		get
		{
			if (hintView == null)
			{
				hintView = GetComponent<HintView>();
			}
			return hintView;
		}
	}
}
