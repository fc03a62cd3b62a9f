/*
 * Shows or hides a menu button at start according to the kind picked in the inspector and the
 * flags and channel string reported by Constant, and forwards its click handlers to Constant.
 */
using UnityEngine;
public class ButtonMgr : MonoBehaviour{public enum BTN
{ 
	REWARD, 
	ORDER, 
	MOREGAME, 
	YINSI,
	KEFU,
	EXIT,
}
public BTN name;

void Start () {
	// Every button starts hidden, so a kind whose test fails, such as MOREGAME on a channel other
	// than oppo, stays hidden.
	gameObject.SetActive(false);
	switch (name) {
	case BTN.REWARD:
		gameObject.SetActive(Constant.instance.getReward());
		break;
	case BTN.ORDER:
		gameObject.SetActive(Constant.instance.getOrder());
		break;
	case BTN.MOREGAME:
		if(Constant.instance.getChannel() == "oppo")
		{
			gameObject.SetActive(true);
		}
		break;
	case BTN.YINSI:
		if(Constant.instance.getChannel() != "none" && Constant.instance.getChannel() != "overseas")
		{
			gameObject.SetActive(true);
		}
		break;
	case BTN.KEFU:
		if(Constant.instance.getChannel() != "none" && Constant.instance.getChannel() != "overseas" && Constant.instance.getChannel() != "hw")
		{
			gameObject.SetActive(true);
		}
		break;
	case BTN.EXIT:
		gameObject.SetActive(true);
		break;
	}
}

void Update () {
}

public void exit(){
	Constant.instance.exit ();
}

public void clickYS(){
	Constant.instance.clickYS ();
}

public void more() {
	Constant.instance.moreGame();
}

}
