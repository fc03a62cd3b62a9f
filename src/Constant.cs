/*
 * Bridges the game to the Android activity: each getter or action calls a same-named Java method
 * on the current activity when running on Android, and otherwise falls back to the inspector
 * values or does nothing. The getters store the Java result in their field, so reads outside
 * Android see the defaults while reads on a device ask Java every time. Reward and purchase
 * results reach the game through rewardEvent and orderEvent, which callers fill with a single
 * listener before calling openVideo or pay.
 */
using UnityEngine;
using UnityEngine.Events;

//////////////////////////////////////////// ConstantManager ///////////////////////////////////////////////////
public class Constant : MonoBehaviour{


    //Android调用类
	public static Constant instance;

	// Android返回的状态
	public int nStatus;
	// 是否接受版号
	public bool bAdProj = true;
	// 是否接受视频
	public bool bReward = true;
	//是否有直接计费点
	public bool bOrder;
	//渠道
	public string sChannel = "xiaomi";
	public UnityEvent rewardEvent;
	public UnityEvent orderEvent;

	void Awake () {
		Debug.Log ("Constant Start");
		// The first Constant to wake becomes the shared instance; later ones leave it in place.
		if (instance == null) {
			instance = this;
		}
		// Creating the events when the inspector left them empty lets callers add listeners
		// without null checks.
		if (rewardEvent == null) {
			rewardEvent = new UnityEvent ();
		}
		if (orderEvent == null) {
			orderEvent = new UnityEvent ();
		}
	}
	//获得Android对象
	public AndroidJavaObject getAndroidJo(){
		// Looks up the current activity through the UnityPlayer class on each call; nothing is
		// cached.
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo;
	}
	//通用调用
	public void androidJni(string name){
		getAndroidJo ().Call(name);
	}
	//	获取初始化状态，0 初始化成功，需要继续游戏；500 初始化失败，不继续游戏；501 返回关闭引导页面，不继续游戏；
	public int getStatus(){
		Debug.Log ("getStatus" + nStatus);
		if(Application.platform == RuntimePlatform.Android){
			nStatus = getAndroidJo().Call<int>("getStatus");
		}
		return nStatus;
	}
	//	获得是不是广告收入
    public bool getAdProj() {
        Debug.Log("getAdProj" + bAdProj);
		if (Application.platform == RuntimePlatform.Android) {
			bAdProj = getAndroidJo ().Call<bool> ("getAdProj");
		} 
        return bAdProj;
    }
    //获得是有视频
    public bool getReward()
    {
        Debug.Log("getReward：" + bReward);

        if (Application.platform == RuntimePlatform.Android)
        {
            bReward = getAndroidJo().Call<bool>("getReward");
        }

        return bReward;
    }
	//获得是不是直接计费点
	public bool getOrder() {
		Debug.Log ("getOrder：" + bOrder);
		
		if (Application.platform == RuntimePlatform.Android) {
			bOrder = getAndroidJo ().Call<bool> ("getOrder");
		}
		return bOrder;
	}
	//获取渠道
	public string getChannel() {
		Debug.Log ("getChannel：" + sChannel);
		
		if (Application.platform == RuntimePlatform.Android) {
			sChannel = getAndroidJo ().Call<string> ("getChannel");
		}
		return sChannel;
	}

	//支付
	public void pay(int num){
		Debug.Log ("pay"+num);
		if(Application.platform == RuntimePlatform.Android){
			getAndroidJo().Call("pay",num);
		}else{
			// Off Android the purchase counts as done at once, so orderEvent listeners run
			// immediately; RewardNode.buySuccess invokes the same event.
			instance.orderEvent.Invoke ();
		}
	}
	//观看视频
	public void openVideo(int num){
		Debug.Log ("openVideo"+num);
		if(Application.platform == RuntimePlatform.Android){
			getAndroidJo().Call("openVideo",num);
		}else{
			// The same pattern applies to video: listeners fire immediately off Android.
			instance.rewardEvent.Invoke ();
		}
	}
	//游戏状态变化
	public void changeState(int num){
		Debug.Log ("changeState"+num);
		if(Application.platform == RuntimePlatform.Android){
			getAndroidJo().Call("changeState",num);
		}
	}
	//退出游戏
	public void exit(){
		Debug.Log ("exit");
		if (Application.platform == RuntimePlatform.Android) {
			// androidJni calls a Java method with no arguments, which is why these three actions
			// use it.
			androidJni("exit");
		}
	}
	//更多游戏
	public void moreGame(){
		Debug.Log ("moreGame");
		if (Application.platform == RuntimePlatform.Android) {
			androidJni ("moreGame");
		}
	}
	//隐私政策
	public void clickYS(){
		Debug.Log ("clickYS");
		if (Application.platform == RuntimePlatform.Android) {
			androidJni ("clickYS");
		}
	}
	//showTip
	public void showTip(string s) {
		Debug.Log ("showTip：" + s);
		
		if (Application.platform == RuntimePlatform.Android) {
			getAndroidJo ().Call ("showTip", s);
		}
	}
	//显示原生图标
	public void openNativeIcon(int num){
		Debug.Log("openNativeIcon" + num);
		if (Application.platform == RuntimePlatform.Android) {
			getAndroidJo ().Call ("openNativeIcon", num);
		}
	}
	//隐藏原生图标
	public void closeNativeIcon() {
		Debug.Log ("closeNativeIcon");
		
		if (Application.platform == RuntimePlatform.Android) {
			getAndroidJo ().Call ("closeNativeIcon");
		}
	}

}
