/*
 * Replays its particle system on every enable and exposes the shared material whose color
 * ScreenAnimator sets for each screen.
 */
using UnityEngine;

public class Particles : MonoBehaviour
{
	private ParticleSystem mParticleSystem;
	private Material mMaterial;

	public Material sharedMaterial
	{
		get { return mMaterial; }
	}

	private void Awake()
	{
		mParticleSystem = GetComponent<ParticleSystem>();
		mMaterial = GetComponent<Renderer>().sharedMaterial;
	}

	private void OnEnable()
	{
		mParticleSystem.Play();
	}
}
