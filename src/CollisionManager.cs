/*
 * Reacts to the bike's trigger contacts by tag: it changes BikeControl settings, rigidbody mass
 * and boost effects, plays pickup sounds, adds score, refills the Patrol fuel slider and reports
 * level end to UIManager. A static Instance exposes the islvlFail and isJump flags to other
 * scripts. The reward-video boost button appears only when Constant reports rewards as available,
 * and its reward listener applies the same boost as a boost pickup.
 */
using UnityEngine;
using UnityEngine.UI;
public class CollisionManager : MonoBehaviour {

	public GameObject[] watersplashs;
	public GameObject[] bostparticle;
	public bool islvlFail;
	public Text oxygenadded;
	public static CollisionManager Instance;
	public  bool isJump;
	public bool bReward;
	public GameObject supSpeedBtn;

	void Awake(){
		// Read in Awake so that Start can use it in openSupSpeedBtn; Constant.instance must
		// already be set by then.
		bReward = Constant.instance.getReward ();
	}
	
	// Use this for initialization
	void Start () {
		Instance = this;
		islvlFail = false;
		isJump = false;
		openSupSpeedBtn ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Runs on each physics step while the bike is inside a speedt zone, holding it at low power, a
	/// 100 speed limit and a light 450 mass; OnTriggerExit restores 20 power, a 500 limit and 2500
	/// mass.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "speedt") {
			print ("triggered stay called");
			gameObject.GetComponent<BikeControl>().bikeSetting.bikePower = 0.5f;
			gameObject.GetComponent<BikeControl>().bikeSetting.LimitForwardSpeed = 100;
			gameObject.GetComponent<BikeControl>().bikeSetting.shiftPower = 25;
			gameObject.GetComponent<BikeControl>().bikeSetting.shiftUpRPM = 25;
			gameObject.GetComponent<BikeControl>().bikeSetting.shiftDownRPM = 25;
			gameObject.GetComponent<Rigidbody>().mass = 450;
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "speedt") {
			print ("triggered stay called");
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 20;
			gameObject.GetComponent<BikeControl> ().bikeSetting.LimitForwardSpeed = 500;
			gameObject.GetComponent<BikeControl> ().bikeSetting.shiftPower = 250;
			gameObject.GetComponent<BikeControl> ().bikeSetting.shiftUpRPM = 400;
			gameObject.GetComponent<BikeControl> ().bikeSetting.shiftDownRPM = 200;
			gameObject.GetComponent<Rigidbody>().mass = 2500;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if ((other.gameObject.tag == "endPoint")) {

			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			if (islvlFail == false) {
				GameObject.Find ("completeaudiosource").GetComponent<AudioSource>().Play ();
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<BikeCamera> ().BikeAccelBack (-1);
				gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 0.005f;
				// Invoke uses scaled time, so with timeScale at 0.2 the 0.6 second delay lasts
				// about 3 real seconds before levelComplete runs.
				Invoke ("lcompleted", 0.6f); 
				Time.timeScale = 0.2f;
			} else {
				UIManager.Instance.levelFail ();
			}

		}

		if (other.gameObject.tag == "hurdle") {
			if (other.GetComponent<Animator> ()) {
				other.GetComponent<Animator> ().SetBool ("hurd", true);
			}
			// isJump stays true for one scaled second, then ResetIsJump clears it.
			isJump = true;
			Invoke ("ResetIsJump", 1f);
		}

		if (other.gameObject.tag == "speedup") {
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 120f;

		}

		if (other.gameObject.tag == "lsspeedup") {
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 200f;

		}

		if (other.gameObject.tag == "speeddown") {
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 20f;

		}

		if (other.gameObject.tag == "fallen") {
			GameObject.Find ("failaudiosource").GetComponent<AudioSource>().Play ();
			UIManager.Instance.levelFail ();
		}

		if (other.gameObject.tag == "diamond") {
			UIManager.levelScore+= 500;
			GameObject.Find ("Pickdiamond").GetComponent<AudioSource>().Play ();
			Destroy (other.gameObject);
		}

		if (other.gameObject.tag == "boost") {
			GameObject.Find ("Pickboost").GetComponent<AudioSource>().Play ();
			print ("collision with boost");
			Destroy (other.gameObject);
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 400f;

			// The boost effects expect at least four splash objects and two particle objects to be
			// assigned; boostdown switches the same ones off.
			watersplashs [0].SetActive (true);
			watersplashs [1].SetActive (true);
			watersplashs [2].SetActive (true);
			watersplashs [3].SetActive (true);

			bostparticle [0].SetActive (true);
			bostparticle [1].SetActive (true);
		}  

		if (other.gameObject.tag == "boostdown") {
			print ("boost down"); 
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 20f;
			gameObject.GetComponent<BikeControl>().speed = 3;
			gameObject.GetComponent<BikeControl>().currentGear = 1;
			// The velocity is replaced, not added to, leaving the bike with a small forward speed
			// of 0.5 times the frame time.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.forward  * 0.5f * Time.deltaTime;

			watersplashs [0].SetActive (false);
			watersplashs [1].SetActive (false);
			watersplashs [2].SetActive (false);
			watersplashs [3].SetActive (false);

			bostparticle [0].SetActive (false);
			bostparticle [1].SetActive (false);
		}

		// Entering speedt lowers stiffness to 0.5 and speedt1 sets it back to 1.8; the stay and
		// exit handlers for speedt change power and mass separately.
		if (other.gameObject.tag == "speedt") {
			print ("descreased");
			gameObject.GetComponent<BikeControl> ().bikeSetting.stiffness = 0.5f;
		}

		if (other.gameObject.tag == "speedt1") {
			print ("normalised");
			gameObject.GetComponent<BikeControl> ().bikeSetting.stiffness = 1.8f;
		} 

		if (other.gameObject.tag == "oxygen") {
			GameObject.Find ("Pickaudiosource").GetComponent<AudioSource>().Play ();
			other.gameObject.SetActive (false);
			oxygenadded.gameObject.SetActive (true);
			// Refills the slider that Patrol drains each frame; at 100 its next Update hides the
			// low-fuel text and beep.
			Patrol.instance.patrol.value = 100;
		}
	} 

	public void ResetIsJump(){
		isJump = false;
	}

	void lcompleted(){
		UIManager.Instance.levelComplete ();
	}

	public void openSupSpeedBtn(){
		if (supSpeedBtn) {
			if (bReward) {
				supSpeedBtn.SetActive (true);
			} else {
				supSpeedBtn.SetActive (false);
			}
		}
	}
	/// <summary>
	/// All earlier reward listeners are removed so only this boost runs when the reward fires; off
	/// Android openVideo invokes the event at once, on Android it fires when
	/// RewardNode.RewardSuccess is called.
	/// </summary>
	public void clickSupSpeed(){
		Constant.instance.rewardEvent.RemoveAllListeners();
		Constant.instance.rewardEvent.AddListener(delegate{  
			GameObject.Find ("Pickboost").GetComponent<AudioSource>().Play ();
			gameObject.GetComponent<BikeControl> ().bikeSetting.bikePower = 400f;
			watersplashs [0].SetActive (true);
			watersplashs [1].SetActive (true);
			watersplashs [2].SetActive (true);
			watersplashs [3].SetActive (true);

			bostparticle [0].SetActive (true);
			bostparticle [1].SetActive (true);

			supSpeedBtn.SetActive(false);
		});
		Constant.instance.openVideo (4);
	}
}
