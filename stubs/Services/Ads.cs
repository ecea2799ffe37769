// Stand-in for the ad network: a rewarded video that is always ready and "finishes" 1 s of game time after it is shown.
using UnityEngine;
using UnityEngine.Events;

public class AdController : MonoBehaviour
{
	public UnityAction OnRewardedFinished;

	public bool isRewardedVideoReady { get { return true; } }

	public bool ShowRewarded()
	{
		Debug.Log("[Ads] rewarded video(stand-in)");
		Invoke("RewardedFinished", 1f);
		return true;
	}

	private void RewardedFinished()
	{
		if (OnRewardedFinished != null) {
			OnRewardedFinished();
		}
	}
}
