/*
 * Runs the pre-fight warm-up cutscene. It finds the four tagged fighter models and two anchor
 * markers, then moves the arena and anchors to one of three random presets. After a short delay it
 * shows player1 and player3 warming up, with the camera following player1's head bone. Fifteen
 * seconds later it switches to player2 and player4 and the enemy name. Fourteen seconds after
 * that, StartGame updates the ad state, hands off to the fight or story opening, restores the
 * camera and destroys the menu and all four models.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class WarmUpPlayersMenuListener : MonoBehaviour {
	public GameObject player1,player2,player3,player4,Position1,Position2,FightingArea;
	/// <summary>
	/// All four arrays are indexed by the same random preset, so each needs at least three entries.
	/// </summary>
	public Vector3[] FightingAreaPosition;
	public Vector3[] FightingAreaRotation;
	public Vector3[] PositionPlayer;
	public Vector3[] PositionEnemy;
	public Text player1Name,player2Name;
	Camera mainCamera;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static WarmUpPlayersMenuListener Share;
	/// <summary>
	/// FindGameObjectWithTag returns null when no object has the tag, so every lookup here must
	/// succeed or later uses throw.
	/// </summary>
	void Awake () { 
		Share = this;
		player1 = GameObject.FindGameObjectWithTag ("Player1");
		player2 = GameObject.FindGameObjectWithTag ("Player2");
		player3 = GameObject.FindGameObjectWithTag ("Player3");
		player4 = GameObject.FindGameObjectWithTag ("Player4");
		Position1 = GameObject.FindGameObjectWithTag ("Position1");
		Position2 = GameObject.FindGameObjectWithTag ("Position2");
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		UFEBridgeScript.instance.HeaderMenu.SetActive (false);
	}
	void Start()
	{
		// Resets the shared GameConstants flags before the sequence begins.
		GameConstants.PLayer1True = false;
		GameConstants.PlayerSwitch = false;
		GameConstants.PLayer1Back = true;
		GameConstants.Enemy1True = false;
		GameConstants.EnemySwitch = false;
		GameConstants.SwitchCheck = true;
		GameConstants.ExceptPlayerSwitch = false;
		// The int overload excludes 3, so i is 0, 1 or 2.
		int i = Random.Range (0, 3);
		FightingArea = GameObject.FindGameObjectWithTag ("FightingArea");
		FightingArea.transform.localPosition = FightingAreaPosition [i];
		Debug.Log ("random position.............");
		FightingArea.transform.rotation = Quaternion.Euler(FightingAreaRotation[i]);
		Debug.Log ("random rotation.............");
		Position1.transform.localPosition = PositionPlayer[i];
		Debug.Log ("random rotation for warmup............."+i);
		Position2.transform.localPosition = PositionEnemy[i];
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine ("Delay");
	}
	public IEnumerator Delay()
	{
		yield return new WaitForSeconds (0.4f);
		mainCamera.fieldOfView = 60;
		player1.transform.localScale = Vector3.one * 5;
		// The anchor's world position is assigned as a local position; the two only coincide when
		// the model has no offset parent.
		player1.transform.localPosition = new Vector3 (Position1.transform.position.x, Position1.transform.position.y, Position1.transform.position.z);
		player1.transform.localRotation = Quaternion.Euler (0, 90, 0);

		player2.transform.localScale = Vector3.one * 5;
		player2.transform.localPosition = new Vector3(Position1.transform.position.x,Position1.transform.position.y,Position1.transform.position.z);
		player2.transform.localRotation = Quaternion.Euler (0, 90, 0);
		// Kept hidden until WarmupPlayer2 swaps the pairs.
		player2.SetActive (false);
		player4.SetActive (false);
		player1Name.text = GameConstants.getTempPlayerName ();
		player1Name.gameObject.transform.parent.gameObject.SetActive (true);
		player2Name.gameObject.transform.parent.gameObject.SetActive (false);
		
				
		Transform Head = SearchHierarchyForBone(player1.transform, "mixamorig:HeadTop_End");
		if (Head != null) {
			mainCamera.GetComponent<CutSceneCamera> ().target = Head;
			// Renaming the found bone means a later search of this hierarchy for the same name
			// will not match it again.
			Head.name = "used";

		} else {
			Debug.Log("bone not found.  ");
		}
		mainCamera.GetComponent<CutSceneCamera> ().enabled = true;
		mainCamera.fieldOfView = 60;
		mainCamera.nearClipPlane = 0.01f;
		Animator anim = player1.GetComponent<Animator>();
		if(anim == null){
			anim = player1.AddComponent<Animator> ();
		}

		// The int overloads give 0-4 for player1 and 5-11 for player3, so the two sides draw from
		// separate blend ranges.
		anim.SetFloat ("Blend", Random.Range (0, 5));
		anim.Play("WarmupAnimation");

		Animator anim1 = player3.GetComponent<Animator>();
		if(anim1 == null){
			anim1 = player3.AddComponent<Animator> ();
		}
		// Replaces the Karatte controller set on the Player3 model in the versus menu; player1
		// keeps its existing controller.
		anim1.runtimeAnimatorController = Resources.Load("MC_Controller") as RuntimeAnimatorController;
		player3.transform.localScale = Vector3.one * 5;
		player3.transform.localPosition = new Vector3(Position2.transform.position.x,Position2.transform.position.y,Position2.transform.position.z);
		player3.transform.localRotation = Quaternion.Euler (0, 90, 0);
		anim1.SetFloat ("Blend", Random.Range (5, 12));
		anim1.Play("WarmupAnimation");
		Invoke ("WarmupPlayer2", 15);


	}

	/// <summary>
	/// player2 was already scaled and placed in Delay, so here it only needs activating; player4 is
	/// positioned now.
	/// </summary>
	void WarmupPlayer2()
	{
		player2.SetActive (true);
		player4.SetActive (true);
		player1.SetActive (false);
		player3.SetActive (false);
		player1Name.gameObject.transform.parent.gameObject.SetActive (false);
		player2Name.gameObject.transform.parent.gameObject.SetActive (true);
		player2Name.text = UFEBridgeScript.instance.enemyName;


		Transform head2 = SearchHierarchyForBone(player2.transform, "mixamorig:HeadTop_End");
		if (head2 != null) {
			mainCamera.GetComponent<CutSceneCamera> ().target = head2;
			
		} else {
			Debug.Log(" bones not found. ");
		}
		Animator anim = player2.GetComponent<Animator>();
		if(anim == null){
			anim = player2.AddComponent<Animator> ();
		}

		anim.SetFloat ("Blend", Random.Range (0, 5));
		anim.Play("WarmupAnimation");
		Animator anim1 = player4.GetComponent<Animator>();
		if(anim1 == null){
			anim1 = player4.AddComponent<Animator> ();
		}
		anim1.runtimeAnimatorController = Resources.Load("MC_Controller") as RuntimeAnimatorController;
		player4.transform.localScale = Vector3.one * 5;
		player4.transform.localPosition = new Vector3(Position2.transform.position.x,Position2.transform.position.y,Position2.transform.position.z);
		player4.transform.localRotation = Quaternion.Euler (0, 90, 0);
		anim1.SetFloat ("Blend", Random.Range (5, 12));
		anim1.Play("WarmupAnimation");


		// StartGame therefore runs about 29.4 seconds after Start: 0.4 + 15 + 14.
		Invoke ("StartGame", 14);
	}

	/// <summary>
	/// The run flags are set outside this class; while one is set, its pair moves 4 units per
	/// second along each model's own forward axis.
	/// </summary>
	void Update()
	{

		if (GameConstants.Player1run) {
			player1.transform.Translate (Vector3.forward * Time.deltaTime * 4);
			player3.transform.Translate (Vector3.forward * Time.deltaTime * 4);
		}
		if(GameConstants.Player2run){
			player2.transform.Translate (Vector3.forward * Time.deltaTime * 4);
			player4.transform.Translate (Vector3.forward * Time.deltaTime * 4);
		}
	}

	public void StartGame(){
		// The banner is hidden only when the ad setting equals 1 and a UI object exists.
		if (AdConstants.shouldBannerShowInMatch == 1 && GameObject.FindGameObjectWithTag ("UI") != null) {
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController>().HideBannerAd();
		}
		GameObject AdControllerObj = GameObject.FindGameObjectWithTag ("UI");
		if (AdControllerObj != null) {
			// The state must be set before ChangeState, which then acts on it.
			AdConstants.currentState = AdConstants.States.OnPlaying;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdManager> ().ChangeState ();
		}
		// Story mode skips enemy selection and the fight menu and opens its own screen instead.
		if(UFE.gameMode != GameMode.StoryMode){
		UFEBridgeScript.instance.selectEnemy();
		UFEBridgeScript.instance.fightMenuCalled ();
		}else{
			UFE.StartStoryModeOpeningScreen();
		}

		mainCamera.GetComponent<CutSceneCamera> ().enabled = false;
		// Undoes the warm-up camera values (field of view 60, near plane 0.01) used during the
		// cutscene.
		mainCamera.fieldOfView = 20;
		mainCamera.nearClipPlane = 10;
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		Destroy(transform.root.gameObject);
		Destroy(player1);
		Destroy (player2);
		Destroy (player3);
		Destroy (player4);

	}
	/// <summary>
	/// Depth-first, pre-order search that returns the first transform with the given name, or null
	/// if none matches.
	/// </summary>
	Transform SearchHierarchyForBone (Transform current, string name) {
		
		if (current.name == name) { // found the matching bone
			return current;
		}
		for (int i = 0; i < current.childCount; i++) {
			// search through child bones for the bone recursively
			Transform found = SearchHierarchyForBone (current.GetChild (i), name);
			if (found != null) {
				return found;
			}
		}
		
		return null;
	}
}
