/*
 * Exposes success callbacks that fire Constant's rewardEvent or orderEvent, running whichever
 * listener the caller registered before openVideo or pay.
 */
using UnityEngine;

public class RewardNode : MonoBehaviour {
    /// <summary>
    /// 观看视频成功
    /// </summary>
    public void RewardSuccess() {
		Constant.instance.rewardEvent.Invoke ();
    }
    /// <summary>
    /// 购买成功
    /// </summary>
    public void buySuccess() {
		Constant.instance.orderEvent.Invoke ();
    }

	// Use this for initialization
	void Start() {
		// Kept alive across scene loads so these callbacks still have a receiver after MainMenu
		// loads a level.
		DontDestroyOnLoad (this);
	}

	private void test() {
		Constant.instance.rewardEvent.RemoveAllListeners();
		Constant.instance.rewardEvent.AddListener(delegate{   
			
		});
		Constant.instance.openVideo (0);
	}
	private void test2() {
		Constant.instance.orderEvent.RemoveAllListeners();
		Constant.instance.orderEvent.AddListener(delegate {

		});
		Constant.instance.pay (0);
	}
}
