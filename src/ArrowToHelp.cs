/*
 * Shows a help pointer, and sometimes an arrow, after the player has been idle for a while. Update
 * adds frame time to timePass while the door is closed and no hint is playing. When timePass
 * reaches startArrowAfter, counting stops and Delay is scheduled. Delay keeps retrying until the
 * scene is quiet, then shows the pointer and switches to waiting for a touch. A touch hides the
 * hint and restarts counting against arrowEvery. StartCountingTimeForHelp resets everything and
 * sets both thresholds.
 */
using UnityEngine;

public class ArrowToHelp : MonoBehaviour{

	public float startArrowAfter;
	public float arrowEvery;
	public GameObject arrow;
	public GameObject pointer;
	public static ArrowToHelp instance;
	public float timePass;
	public bool startTimer;
	bool listenClick;
	int arrowPref;
	// Use this for initialization
	public ArrowToHelp()
	{
		// The static instance is assigned in the constructor, so the most recently constructed
		// component overwrites it.
		instance = this;
	}
	void OnEnable () {
		// Counting resumes on enable only if the threshold has not yet been reached.
		if(timePass<startArrowAfter){
			startTimer = true;
			listenClick = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// There are two modes: counting idle time (startTimer) and, after the hint shows, waiting
		// for a touch (listenClick).
		if (startTimer) {

            // Time counts only while the door is closed and the existing hint component is not
            // playing; HintWihtAssetLIST is checked before HintWithAssets.
            if (!Level.doorOpened && HintWihtAssetLIST.instance != null && !HintWihtAssetLIST.instance.playHint) {
                if (HintWihtAssetLIST.instance != null && !HintWihtAssetLIST.instance.playHint)
                {
                    timePass += Time.deltaTime;

                }
            }
            else if  (!Level.doorOpened && HintWithAssets.instance != null && !HintWithAssets.instance.playHint && HintWithAssets.instance!=null && !Level.doorOpened){
                timePass+= Time.deltaTime;
			}
			if(startArrowAfter<=timePass && !Level.doorOpened&& BackgroundController.instance.opened==null && Input.touchCount==0){

				// Clearing startTimer first means Delay is scheduled once, not on every frame.
				startTimer = false;
				Debug.Log ("Delay");
				Invoke("Delay",1.2f);
			}
		} else if (listenClick) {
			// By this point startArrowAfter already equals arrowEvery, so the next hint waits for
			// the longer interval.
			if(Input.touchCount!=0){
				pointer.SetActive(false);
				arrow.SetActive(false);
				startTimer=true;
				listenClick = false;
				timePass = 0;
			}
		}

		// A touch hides the pointer and arrow in every mode.
		if (Input.touchCount != 0) {
						pointer.SetActive (false);
						arrow.SetActive (false);
		}

		if(Level.doorOpened){
			pointer.SetActive(false);
		}


	}

	void Delay(){
		// If a touch, a hint, the tutorial, allDone or an open door blocks the hint, Delay
		// re-invokes itself every 2 seconds until the way is clear.
		if (Input.touchCount == 0 && (HintWithAssets.instance == null || (!HintWithAssets.instance.playHint && !HintWithAssets.instance.tutorial && !HintWithAssets.instance.allDone)) && !Level.doorOpened) {
						Debug.Log ("Delay");
						pointer.SetActive (true);
						// The stored "arrow" value works as a once flag: the arrow appears only
						// while it is 0, which is also what GetInt returns for a missing key.
						arrowPref = PlayerPrefs.GetInt ("arrow");
						if (arrowPref == 0) {
								arrow.SetActive (true);
								arrowPref = 1;
								PlayerPrefs.SetInt ("arrow", arrowPref);
								Debug.Log ("Once");
						}
						// The integer Random.Range excludes its upper bound, so i is 2 or 3 and
						// exactly one of children 2 and 3 is shown.
						int i = Random.Range (2, 4);

						arrow.transform.GetChild (2).gameObject.SetActive (i == 2 ? true : false);
						arrow.transform.GetChild (3).gameObject.SetActive (i == 3 ? true : false);
						startTimer = false;
						listenClick = true;
						startArrowAfter = arrowEvery;
		} else {
			Invoke("Delay",2);
		}
	}


	public void StartCountingTimeForHelp(bool b, int tezinaNivoa){
		timePass = 0;
		pointer.SetActive (false);
		arrow.SetActive (false);		

		// Drops any pending Delay so an old schedule cannot show the hint.
		CancelInvoke ();

		// A tezinaNivoa of 0 leaves the thresholds and flags unchanged; 5 gives startArrowAfter 75
		// and arrowEvery 150.
		if(tezinaNivoa!=0){
			startArrowAfter= tezinaNivoa*3+60;
			arrowEvery= startArrowAfter*2;

			startTimer = b;
			listenClick = b;
		}
	}

	public void RestartTimeForHelp(){
		timePass = 0;
	}
}
