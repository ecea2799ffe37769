/*
 * Base for pooled objects: activation toggles the GameObject, and Release is an empty hook that
 * subclasses override to reset state when ObjectPool takes them back.
 */
using UnityEngine;

public abstract class Reusable : MonoBehaviour
{
	[HideInInspector]
	public Reusable prefab;
	
	[SerializeField]
	private Transform mTransform;

	public void Activate()
	{
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}

	public virtual void Release() { }

	public Transform Transform
	{
		get
		{
			if (mTransform == null)
			{
				mTransform = GetComponent<Transform>();
			}
			return mTransform;
		}
	}
}
