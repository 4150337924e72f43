/*
 * Runs one gameplay scene. Awake gathers the level objects under a parent, turns on the saved
 * level and starts a five-second loading screen, which leads to a typed objective dialog; pressing
 * OK on that dialog places the characters and vehicles for that level. During play, taskHandler
 * takes a level number and uses levelTasks as a step counter to tick objectives, show numbered
 * secondary objective text and start cutscenes, fades and control swaps. Failing or completing a
 * level both go through one shared flag, so only the first end event runs, and then an
 * interstitial is shown once. The static gsh field exposes the instance to other scripts once
 * Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using VehicleAdvancedForInvector;
using ConsoliDLL;
using System;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using Pathfinding;
using UnityEngine.AI;


public class Gameplay_Script_Handler : MonoBehaviour {


	//Static Reference
	public static Gameplay_Script_Handler gsh = null;

	/// <summary>
	/// objective_dailoug shows the level's main objective and secObjective_dailoug shows the step
	/// objectives from taskHandler.
	/// </summary>
	[Header("### Objective Screens and Objective Text ###")]
	public GameObject objective_dailoug;
	public GameObject small_dailoug;
	public GameObject Small_boxes;
	public GameObject secObjective_dailoug;
	/// <summary>
	/// objectiveText is indexed by the selected level minus one, so level 1 reads element 0.
	/// secObjective is indexed by the number passed to openSecondaryObjective, and taskHandler
	/// passes values from 0 to 38.
	/// </summary>
	public string[] objectiveText;
	public string[] secObjective;
	public string[] smallobjtext;

	[Header("### Assign Gameplay Button ###")]
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	public GameObject gp_4;

	[Header("### Loading Screen ###")]
	public GameObject loadingScreenObject;

	[Header("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;

	[Header("### Level Failed Dialoug ###")]
	public GameObject level_fail;

	[Header("### Level Complete Dialoug ###")]
	public GameObject level_complete;

	[Header("### Total Levels in Scene ###")]
	[Header("-- No need to assign levels here automatically assigned on runtime --")]
	[SerializeField]
	GameObject[] totalLevels;
	/// <summary>
	/// Each level child is expected to have the car spawn point as child 0, the player spawn point
	/// as child 1, and the level-complete trigger as its last child.
	/// </summary>
	public GameObject totalLevels_Parent;


	public GameObject DoorOpenBtn;
	/// <summary>
	/// Indexed by GameConstants.HouseNo when the door button is pressed.
	/// </summary>
	public GameObject[] Door;

	[Header("### Other Gameplay Variables ###")]
	public bool level_complete_or_fail_event =false;
	/// <summary>
	/// Makes showAds run at most once per scene load. It starts false again after a reload because
	/// the component is created anew.
	/// </summary>
	public bool displayAdsOnce=false;
	/// <summary>
	/// These test flags are read in Update. The fail flag fires on the next frame; the complete
	/// flag waits for the Escape key.
	/// </summary>
	public bool level_complete_test=false;
	public bool level_fail_test =false;
	public bool sprayingWater = false;
	public GameObject rate_us_dialoug;
	/// <summary>
	/// Read from the "Selected_level" and "unlockLevel" PlayerPrefs, each defaulting to 1.
	/// </summary>
	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;
	/// <summary>
	/// Step counter for taskHandler, which raises it by one on every call. Before branching,
	/// taskHandler ticks the objective at index levelTasks minus one.
	/// </summary>
	public int levelTasks;
	public GameObject fadeToBlack;
	public GameObject vehicleControls;
	public GameObject thirdPersonControl;
	public GameObject thirdPersonPlayerCam;
	public GameObject vehicleCam;
	public GameObject thirdPersonPlayer_Bride;
	public GameObject thirdPersonPlayer_Man;
	public GameObject thirdPersonPlayer_Casual_lady;
	public GameObject baby_cam;
	public GameObject playerCar;
	public GameObject Bicycle_control;
	public GameObject bicycle_cam;
	public GameObject bicycle_canvas;
	public GameObject playerCarEnter;
	public GameObject timerBg;
	public GameObject hoseInHand_Person;
	public GameObject sprayWater;
	public GameObject vaccumbutton;
	public GameObject level_complete_trigger;
	public GameObject phone_ring;
	public GameObject joystick;
	public Image imageParent, imageFiller;
	public GameObject ActionButton;
	/// <summary>
	/// taskslider is shown by the spray, vacuum and guitar actions. Guitar_Off sets its value back
	/// to 0.1.
	/// </summary>
	public Slider  taskslider,fireSlider;
	public GameObject[] fireInLevels;
	public GameObject[] Water;
	public GameObject[] Moving_Obj;
	public GameObject VaccumMan;
    public GameObject Guitar_Mom;
	public GameObject Guitar_button;

    public GameObject homework_panel;
    public GameObject maths_panel;
    public GameObject birthday_cutscene;

    public GameObject BikeButtons,StuntsButtons;
	public GameObject Bike;
    public GameObject crying;
    public GameObject Touchpad;


    public GameObject Car_map;
    public GameObject ObjectiveTasks;
    public GameObject ObjectiveTaskscreen;
    public string[] levelObjs;
    /// <summary>
    /// Sprite placed on an objective row's icon once that task is done.
    /// </summary>
    public Sprite ticImage;

    public GameObject tutorial;
    public Animator MomAnimator;
    public string[] TutorialText;
    public GameObject IntroductionDialog;
    /// <summary>
    /// Index of the current tutorial message. Because it is static, it keeps its value across scene
    /// reloads. Reaching 5 ends the tutorial.
    /// </summary>
    static int countOfIntroMsg;
    public GameObject IntroductionDialogOkBtn;
    public GameObject charactersImages;
    public GameObject sprint_btn;


    public GameObject Rotate_Swipe;
    public GameObject Press_Move;
    public GameObject Traffic_system;
    public GameObject flower_panal;
    public GameObject Ring_panal;
    public GameObject Horn_btn;
    public GameObject Horn;
    public GameObject legacy_girl;
    public GameObject  Spawn_new;
    public GameObject flowers;
    public GameObject Ring_box;
    public GameObject  Shoppingbag;
    public GameObject  Dress_panal;
    public GameObject[] Gp_Cutscenes;
    public GameObject[] Cleaning_UI;

    /// <summary>
    /// Backing field for options_count.
    /// </summary>
    int option;

    //car controls
    public controlHub hub;


    /// <summary>
    /// Raised by the stunt check coroutines only when a stunt ends without a crash.
    /// </summary>
    [HideInInspector]
    public int Flip360Count = 0;
    [HideInInspector]
    public int Flip180Count = 0;
    [HideInInspector]
    public int BunnyHopCount = 0;

    public RuntimeAnimatorController Animator_pickup,Animator_Default;

    public int options_count
    {
        get { return option; }
        set { option = value; }
    }

    [SerializeField]
    public Stunts stunts;

    [System.Serializable]
    public class Stunts
    {
        public GameObject Flip360;
        public GameObject Flip180;
        public GameObject BunnyHop;
    }

    void Awake () 
	{
		//Assign instance to being self
		gsh = this;

		//Get the number of Children from Level Parent and store in levels array
		totalLevels = new GameObject[totalLevels_Parent.transform.childCount];

		// Child order decides which object becomes which level number.
		for(int i=0 ; i < totalLevels_Parent.transform.childCount ; i++)
		{
			totalLevels[i] = totalLevels_Parent.transform.GetChild (i).gameObject;
		}


		if(SoundManager_Script._instance != null)
		{		
			SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);
			SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = true;
		}

		Debug.Log ("Hide Banner and Log Screen Event Call Sent");
		CustomAnalytics.logLevelStarted ("User started playing  " ,PlayerPrefs.GetInt ("Selected_level",1)+string.Empty);
		ConsoliGSSUtills.hideBanner ();

		// These values are cached here; only CompleteLevel and next_button_pressed write them
		// back.
		selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level", 1);
		unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel", 1);


		// WaitForSeconds counts scaled time. If the scale were left near zero, the loading screen
		// wait and every later delay in this component would stall.
		Time.timeScale = 1.0f;
		PlayerPrefs.SetInt("ChartBoastPart", 1);

		//Turn on the current Level
		if(selectedLevel_Prefs <= totalLevels.Length){loadNextLevel (selectedLevel_Prefs);}

		//Show the Loading Screen for 5 Seconds
		StartCoroutine(loadScreenDisplay());
    }

    /// <summary>
    /// Honk_hornoff pauses rather than stops the clip, so the next honk resumes from where it
    /// paused.
    /// </summary>
    public void Honk_horn()
    {
        Horn.GetComponent<AudioSource>().Play();
    }

    public void Honk_hornoff()
    {
        Horn.GetComponent<AudioSource>().Pause();
    }

    public void take_touch()
    {
        // Turns the touchpad off for four seconds, then on again.
        StartCoroutine(delayedtouch());
    }

    IEnumerator delayedtouch()
    {
        Touchpad.SetActive(false);
        yield return new WaitForSeconds(4);
        Touchpad.SetActive(true);
    }



    public void TutorialStory()
	{
        // Goes straight to skipButton_Click, which closes the intro and starts the loading screen
        // without typing any tutorial message.
        skipButton_Click();
    }
    IEnumerator ShowMessage1()
    {
        // Shows the message for the current countOfIntroMsg after four seconds.
        yield return new WaitForSeconds(4);
        initializeTutorial_Text();
    }

  void  initializeTutorial_Text()
  {
      // The dialog's text field is the first child of its second child.
      Intro_text(TutorialText[countOfIntroMsg], IntroductionDialog.transform.GetChild(1).GetChild(0).GetComponent<Text>());
      IntroductionDialog.SetActive(true);
      small_dailoug.SetActive(false);
  }

    void Intro_text(string temp, Text textfield)
    {
        textfield.text = null;
        StartCoroutine(StartTextAnimationForIntro( temp, textfield));
    }

    /// <summary>
    /// Types one character every 0.08 s, so a 50-character message takes four seconds. The OK
    /// button appears only once the whole message is shown.
    /// </summary>
    IEnumerator StartTextAnimationForIntro( string temp, Text textfield)
    {
        for (int i = 0; i < temp.Length; i++)
        {
            textfield.text = textfield.text + temp[i];
            yield return new WaitForSeconds(0.08f);
        }
        IntroductionDialogOkBtn.SetActive(true);

    }

    public void OkBtnPressedOfTutorial()
    {
        IntroductionDialog.SetActive(false);
        // Hides the tutorial page for the message just read. Only indices 0 to 3 also have a
        // character image to hide.
        tutorial.transform.GetChild(countOfIntroMsg).gameObject.SetActive(false);
        if (countOfIntroMsg < 4)
        {
            charactersImages.transform.GetChild(countOfIntroMsg).gameObject.SetActive(false);
        }
        IntroductionDialogOkBtn.SetActive(false);
        countOfIntroMsg++;
        // After the fifth OK the count is 5 and the tutorial closes. Either branch ends up
        // starting loadScreenDisplay, because TutorialStory leads to skipButton_Click.
        if (countOfIntroMsg == 5)
        {
            tutorial.SetActive(false);
            StartCoroutine(loadScreenDisplay());
        }
        else
        {
            TutorialStory();
        }
    }
    void setLevelObjs()
    {
        // Each levelObjs entry turns on one row of ObjectiveTasks and writes its text into that
        // row's second child, so ObjectiveTasks needs at least that many children.
        for (int i = 0; i < levelObjs.Length; i++)
        {
            ObjectiveTasks.transform.GetChild(i).gameObject.SetActive(true);
        }
        // settings tasks for each level
        for (int i = 0; i < levelObjs.Length; i++)
        {
            ObjectiveTasks.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = levelObjs[i];
        }
    }
    void setLevelObjChecked(int taskNo)
    {
        // setting tasks for each level
        ObjectiveTasks.transform.GetChild(taskNo).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ticImage;
    }
    public void ObjectiveButton_Click()
    {
        ObjectiveTaskscreen.SetActive(true);
    }
    public void OK_ObjectiveButton_Click()
    {
        ObjectiveTaskscreen.SetActive(false);
    }

    public void skipButton_Click()
    {
        IntroductionDialog.SetActive(false);
        tutorial.SetActive(false);
        StartCoroutine(loadScreenDisplay());
    }
    #region loadCurrentLevel

    void loadNextLevel(int levelNumber)
	{		
		// Only the object for this number is turned on; the other levels keep whatever active
		// state the scene gives them.
		totalLevels [levelNumber].SetActive (true);	
	}

    #endregion  

    #region initiateFadeToBlackAnimation

  public  void flower_selected()
    {
        // Each selection runs a fade coroutine with 1. That shows the black overlay and, one
        // second later, swaps in the chosen item behind it.
        StartCoroutine(initFadeToBlackflower(1));
    }
    public void Dress_selected()
    {
        StartCoroutine(initFadeToBlackDress(1));
    }
    public void Ring_selected()
    {
        StartCoroutine(initFadeToRing(1));
    }
    #endregion

    #region  players_Activation


    public void Player_activation_father()
	{		
		thirdPersonPlayer_Man.SetActive (true);
		thirdPersonPlayerCam.SetActive (true);
		// Moves the father to child 1 of the current level object, then switches to on-foot
		// controls and camera.
		thirdPersonPlayer_Man.transform.position = totalLevels [selectedLevel_Prefs].transform.GetChild (1).position;
		thirdPersonPlayer_Man.transform.rotation = totalLevels [selectedLevel_Prefs].transform.GetChild (1).rotation;
		loadThirdPersonControls ();
	}
	public void Player_activation_Mom()
	{
		thirdPersonPlayer_Casual_lady.SetActive (true);
		thirdPersonPlayerCam.SetActive (true);
		thirdPersonPlayer_Casual_lady.transform.position = totalLevels [selectedLevel_Prefs].transform.GetChild(1).position;
		thirdPersonPlayer_Casual_lady.transform.rotation = totalLevels [selectedLevel_Prefs].transform.GetChild(1).rotation;
		loadThirdPersonControls ();
	}
	public void Player_activation_Bride()
	{
		thirdPersonPlayer_Bride.SetActive (true);
		thirdPersonPlayerCam.SetActive (true);
		thirdPersonPlayer_Bride.transform.position = totalLevels [selectedLevel_Prefs].transform.GetChild(1).position;
		thirdPersonPlayer_Bride.transform.rotation = totalLevels [selectedLevel_Prefs].transform.GetChild(1).rotation;
		loadThirdPersonControls ();
	}




    public void Player_Car_Activation()
    {
        playerCar.SetActive(true);
        // The car stays kinematic, held at its spawn point, until a taskHandler step or
        // controls_delay turns isKinematic off.
        gsh.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
		// Child 0 of the current level object marks where the car is placed.
		playerCar.transform.position = totalLevels [selectedLevel_Prefs].transform.GetChild (0).position;
		playerCar.transform.rotation = totalLevels [selectedLevel_Prefs].transform.GetChild (0).rotation;
		playerCarEnter.SetActive (true);
    }
	public void Player_Car_Activation_Full()
	{
        playerCar.SetActive(true);
        // Turns on the vehicle camera but changes neither kinematic state nor controls.
        vehicleCam.SetActive(true);
        playerCar.transform.position = totalLevels [selectedLevel_Prefs].transform.GetChild (0).position;
		playerCar.transform.rotation = totalLevels [selectedLevel_Prefs].transform.GetChild (0).rotation;
    }
    public void Player_Exit()
	{
		// The father reappears at the car entry point, the camera switches back to on-foot, and
		// the car is frozen again.
		thirdPersonPlayer_Man.transform.position = playerCarEnter.transform.position;
		thirdPersonPlayer_Man.transform.rotation = playerCarEnter.transform.rotation;
		thirdPersonPlayer_Man.SetActive (true);
		loadThirdPersonControls ();
		thirdPersonPlayerCam.SetActive (true);		
		vehicleCam.SetActive (false);
		gsh.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
	}
	public void Player_Exit_with()
	{
        // The father is placed at Spawn_new while legacy_girl takes the car entry point, so the
        // two do not overlap.
        thirdPersonPlayer_Man.transform.position = Spawn_new.transform.position;
        thirdPersonPlayer_Man.transform.rotation = Spawn_new.transform.rotation;
        thirdPersonPlayer_Man.SetActive (true);
		loadThirdPersonControls ();
		thirdPersonPlayerCam.SetActive (true);		
		vehicleCam.SetActive (false);
        legacy_girl.SetActive(true);
        legacy_girl.transform.position = playerCarEnter.transform.position;
        legacy_girl.transform.rotation = playerCarEnter.transform.rotation;
        gsh.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
    }
    public void Player_CasualMOM_Exit_with()
    {
        thirdPersonPlayer_Casual_lady.transform.position = playerCarEnter.transform.position;
        thirdPersonPlayer_Casual_lady.transform.rotation = playerCarEnter.transform.rotation;
        thirdPersonPlayer_Casual_lady.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        vehicleCam.SetActive(false); 
        gsh.playerCar.GetComponent<Rigidbody> ().isKinematic = true;
    }

  /// <summary>
  /// Timeline: after 0.5 s, cutscene 1 shows its first part for five seconds. A fade starts, and
  /// 0.5 s later the second part shows for five seconds. Then the cutscene closes and the father is
  /// placed, about eleven seconds after OK.
  /// </summary>
  IEnumerator delayedCutscene1()
    {
        yield return new WaitForSeconds(0.5f);

        Gp_Cutscenes[1].SetActive(true);
        Gp_Cutscenes[1].transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        StartCoroutine(initFadeToBlack(1f));
        yield return new WaitForSeconds(0.5f);
        Gp_Cutscenes[1].transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        Gp_Cutscenes[1].SetActive(false);
        StartCoroutine(initFadeToBlack(1f));
        // Children 5 and 7 are toggled the same way level 2 does in Ok_dailoug_pressed. shower
        // reverses this.
        thirdPersonPlayer_Man.transform.GetChild(5).gameObject.SetActive(true);
        thirdPersonPlayer_Man.transform.GetChild(7).gameObject.SetActive(false);
        Player_activation_father();
        StartCoroutine(Tutorial());

    }
    IEnumerator followsteps()
    {
        // Shows cutscene 2 for five seconds.
        Gp_Cutscenes[2].SetActive(true);  yield return new WaitForSeconds(5f);
        Gp_Cutscenes[2].SetActive(false);
        
    }
    IEnumerator Tutorial()
    {
        // Shows the swipe hint and then the move hint for five seconds each, then runs
        // followsteps.
        yield return new WaitForSeconds(1.5f);
        Rotate_Swipe.SetActive(true); yield return new WaitForSeconds(5f);
        Rotate_Swipe.SetActive(false);
        Press_Move.SetActive(true); yield return new WaitForSeconds(5f);
        Press_Move.SetActive(false);
        StartCoroutine(followsteps());
    }
    IEnumerator Cut_scenes()
    {
        yield return new WaitForSeconds(2f);
        // Cutscene 0 is turned on here and not turned off. One second later controls_delay frees
        // the car.
        Gp_Cutscenes[0].SetActive(true); yield return new WaitForSeconds(1f);
        StartCoroutine(controls_delay());
    }
    IEnumerator level_comple()
    {
        // Five seconds here plus the one-second delay passed on makes about six seconds before the
        // complete dialog.
        yield return new WaitForSeconds(5f);
        level_complete_dailoug(1f);
    }
  
    public void taskHandler(int taskNum)
    {
        // The previous step is ticked before the new one is handled, so the first call ticks
        // nothing and the second call ticks row 0.
        if (levelTasks != 0)
        {
            setLevelObjChecked(levelTasks - 1);
        }
        // The level number picks the branch, and the current step picks the objective index within
        // it. Every branch raises levelTasks even past its last handled step, and then opens
        // nothing.
        if (taskNum == 1)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(33);
            }
            else if (levelTasks == 1)
            {
                openSecondaryObjective(34);
            }
            else if (levelTasks == 2)
            {
                openSecondaryObjective(35);
            }
            else if (levelTasks == 3)
            {
                openSecondaryObjective(36);
            }
            levelTasks++;
        }
        else if (taskNum == 2)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(36);
            }
            else if (levelTasks == 1)
            {
                StartCoroutine(shower());
                openSecondaryObjective(37);
            }
            else if (levelTasks == 2)
            {
                openSecondaryObjective(38);
            }
            levelTasks++;
        }
        else if (taskNum == 3)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(0);
            }

            else if (levelTasks == 1)
            {
                openSecondaryObjective(1); 
            }

            else if (levelTasks == 2)
            {

                // On the third step of level 3, a cutscene starts on LevelTaskHandler and the
                // father is taken out of the car.
                StartCoroutine(LevelTaskHandler.gsh.Cutscene_player());
                openSecondaryObjective(2);
                Player_Exit();
            }

            if (levelTasks == 3)
            {
                openSecondaryObjective(3);
            }


            if (levelTasks == 4)
            {
                Player_Exit();
                flowers.SetActive(false);
                openSecondaryObjective(4);
            }
            if (levelTasks == 5)
            {
                openSecondaryObjective(5);
            }
            if (levelTasks == 6)
            {
                // Step 6 of level 3 opens the ring choice panel instead of an objective.
                // Ring_selected then swaps in the ring box behind a fade.
                Ring_panal.SetActive(true);
            }

            levelTasks++;
        }

        else if (taskNum == 4)
        {

            if (levelTasks == 0)
            {
                openSecondaryObjective(6);
            }

            else if (levelTasks == 1)
            {
               
                openSecondaryObjective(7);
                // controls_delay hides gp_4 for four seconds and frees the car.
                StartCoroutine(LevelTaskHandler.gsh.Cutscene_player());
                StartCoroutine(controls_delay());
            }

            else if (levelTasks == 2)
            {
                openSecondaryObjective(8);
                playerCar.GetComponent<Rigidbody>().isKinematic = false;

            }
            else if (levelTasks == 3)
            {
                openSecondaryObjective(9);
                // On step 3 of level 4, the father and legacy_girl leave the car at separate
                // points.
                Player_Exit_with();
            }

            else if (levelTasks == 4)
            {
                // Final step of level 4: the on-foot player, controls and camera are turned off.
                // level_comp brings the complete dialog up about 13 s later.
                openSecondaryObjective(10);
                StartCoroutine(level_comp());
                LevelTaskHandler.gsh.scenecall();
                gp_4.SetActive(false);
                StartCoroutine(level_comp());
                legacy_girl.SetActive(false);
                thirdPersonControl.SetActive(false);
                thirdPersonPlayer_Man.SetActive(false);
                thirdPersonPlayerCam.SetActive(false);
            }
            levelTasks++;
        }

        else if (taskNum == 5)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(11);
            }

            if (levelTasks == 1)
            {
                openSecondaryObjective(12);
            }
            if (levelTasks == 2)
            {
                openSecondaryObjective(13);
                // Steps 2 and 4 of level 5 both put the mother back on foot at the car entry
                // point.
                Player_CasualMOM_Exit_with();
            }

            if (levelTasks == 3)
            {
                openSecondaryObjective(14);
            }
            if (levelTasks == 4)
            {
                openSecondaryObjective(15);
                Player_CasualMOM_Exit_with();
            }
            levelTasks++;
        }

        else if (taskNum == 6)
        {

            if (levelTasks == 0)
            {
                openSecondaryObjective(16);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(17);
            }
            if (levelTasks == 2)
            {
                // Step 2 of level 6 opens no objective text; it fades and plays the Cut_scenes
                // sequence.
                StartCoroutine(initFadeToBlack(1f));
				StartCoroutine(Cut_scenes());
            }
            if (levelTasks == 3)
            {
                openSecondaryObjective(18);
                StartCoroutine(initFadeToBlack(1f));
                playerCar.GetComponent<Rigidbody> ().isKinematic = false;
            }
            if (levelTasks == 4)
            {
                // Last step of level 6: vehicle controls go away and cutscene 4 plays. The
                // complete dialog follows through level_comple.
                StartCoroutine(initFadeToBlack(1f));
                vehicleControls.SetActive(false);
                Gp_Cutscenes[4].SetActive(true);
                StartCoroutine(level_comple());
            }
            levelTasks++;
        }

        else if (taskNum == 7)
        {

            if (levelTasks == 0)
            {
                openSecondaryObjective(19);
            }

            if (levelTasks == 1)
            {
                openSecondaryObjective(20);
            }

            if (levelTasks == 2)
            {
                openSecondaryObjective(21);
            }
            levelTasks++;
        }
    }

    IEnumerator level_comp()
    {
        // Waits 13 s, restores gp_4, and completes the level with a 0.2 s delay.
        yield return new WaitForSeconds(13f);
        gp_4.SetActive(true);
        level_complete_dailoug(.2f);
    }

	IEnumerator controls_delay()
	{
		gp_4.SetActive(false);
        // Hides gp_4 for four seconds and lets physics move the car again.
        playerCar.GetComponent<Rigidbody> ().isKinematic = false;
		yield return new WaitForSeconds (4f);
		gp_4.SetActive(true);
	}
	#endregion

	public void sprayWater_ON()
	{
		sprayingWater = true;
		// The hose figure takes the mother's exact pose. Joystick movement stays stopped until
		// sprayWater_OFF calls loadThirdPersonControls.
		hoseInHand_Person.transform.position = thirdPersonPlayer_Casual_lady.transform.position;
		hoseInHand_Person.transform.rotation = thirdPersonPlayer_Casual_lady.transform.rotation;
		sprayWater.GetComponent<AudioSource> ().Play ();
		hoseInHand_Person.SetActive (true);
        taskslider.gameObject.SetActive(true);
		hideAllControls ();
	}
	public void Vaccuum_On()
	{
		// Takes the mother's pose the same way. It does not set sprayingWater, and Vaccum_Off
		// undoes it.
		VaccumMan.transform.position = thirdPersonPlayer_Casual_lady.transform.position;
		VaccumMan.transform.rotation = thirdPersonPlayer_Casual_lady.transform.rotation;
		vaccumbutton.GetComponent<AudioSource> ().Play ();
        taskslider.gameObject.SetActive(true);
        VaccumMan.SetActive (true);
		hideAllControls ();
	}
    public void Guitar_On()
    {
        Guitar_Mom.transform.position = thirdPersonPlayer_Casual_lady.transform.position;
        Guitar_Mom.transform.rotation = thirdPersonPlayer_Casual_lady.transform.rotation;
        Guitar_button.GetComponent<AudioSource>().Play();
        taskslider.gameObject.SetActive(true);
        Guitar_Mom.SetActive(true);
        hideAllControls();
    }
    public void sprayWater_OFF()
	{
		sprayingWater = false;
		// The sound stops only if it is playing, and controls come back only while the hose figure
		// is active, so a second call changes nothing more.
		if(sprayWater.GetComponent<AudioSource> ().isPlaying){sprayWater.GetComponent<AudioSource> ().Stop ();}
		if(hoseInHand_Person.activeSelf)
		{
			hoseInHand_Person.SetActive (false);
			loadThirdPersonControls ();  
            fireSlider.gameObject.SetActive(false);
        }
	}

    public void task_slider()
    {
        taskslider.gameObject.SetActive(true);
    }

	public void Vaccum_Off()
	{
		if(vaccumbutton.GetComponent<AudioSource> ().isPlaying){vaccumbutton.GetComponent<AudioSource> ().Stop ();}
		if(VaccumMan.activeSelf)
		{			
			VaccumMan.SetActive (false);
			loadThirdPersonControls ();
            fireSlider.gameObject.SetActive(false);
        }
    }

    public void Guitar_Off()
    {
        if (Guitar_button.GetComponent<AudioSource>().isPlaying) { Guitar_button.GetComponent<AudioSource>().Stop(); }
        if (Guitar_Mom.activeSelf)
        {
            Guitar_Mom.SetActive(false);
            loadThirdPersonControls();
            taskslider.gameObject.SetActive(false);
            // Setting the slider back to 0.1 leaves it ready for the next guitar turn.
            taskslider.value = 0.1f;
        }
    }
    public void enableLevelCompleteTrigger()
    {
        // The last child of the current level object is the complete trigger, so it can stay off
        // until this call.
        totalLevels [selectedLevel_Prefs].transform.GetChild(totalLevels [selectedLevel_Prefs].transform.childCount-1).gameObject.SetActive(true);
    }

	public void DoorOpenBtnPressed()
	{
		if(SoundManager_Script._instance != null)
		{SoundManager_Script._instance.buttonClickSound();}

		// Enabling the Animator starts the door animation, and making the collider a trigger lets
		// the player pass through. The button then hides itself, so this runs once per showing.
		Door [GameConstants.HouseNo].transform.GetComponent<Animator> ().enabled = true;
		Door [GameConstants.HouseNo].transform.GetComponent<BoxCollider> ().isTrigger = true;
		DoorOpenBtn.SetActive (false);
	}
	#region SelectionScreenAndFades
	/// <summary>
	/// Two phases. With 1, the overlay is shown and, after one second, the method calls itself with
	/// -1. That sets the Animator bool and hides the overlay one second later, about two seconds in
	/// all. Any other value does nothing.
	/// </summary>
	public IEnumerator initFadeToBlack(float animSpeed)
	{
		if(animSpeed == 1)
		{	
            fadeToBlack.SetActive(true);
			yield return new WaitForSeconds(1f);
			StartCoroutine(initFadeToBlack(-1));
		}
		else if(animSpeed == -1)
		{
			fadeToBlack.GetComponent<Animator> ().SetBool ("fadeToBlack", true);
            yield return new WaitForSeconds(1f);
            fadeToBlack.SetActive(false);
        }
    }
	/// <summary>
	/// Same first phase as initFadeToBlack. In the second phase the flowers replace the panel,
	/// Small_boxes child 7 appears and the overlay hides at once, without running the Animator.
	/// </summary>
	public IEnumerator initFadeToBlackflower(int animSpeed)
	{
		if(animSpeed == 1)
		{		
			fadeToBlack.SetActive(true);
			yield return new WaitForSeconds(1f);
            StartCoroutine(initFadeToBlackflower(-1));
        }
        else if (animSpeed == -1)
		{	
            flowers.SetActive(true);
            flower_panal.SetActive(false);
            Small_boxes.transform.GetChild(7).gameObject.SetActive(true);
            fadeToBlack.SetActive(false);
        }
    }

    public IEnumerator initFadeToBlackDress(int animSpeed)
    {
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);
            yield return new WaitForSeconds(1f);
            StartCoroutine(initFadeToBlackDress(-1));
        }
        else if (animSpeed == -1)
        {
            // Choosing the dress also turns on phone_ring.
            Shoppingbag.SetActive(true);
            Dress_panal.SetActive(false);
            phone_ring.SetActive(true);
            fadeToBlack.SetActive(false);
        }
    }
    public IEnumerator initFadeToRing(int animSpeed)
    {
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);
            yield return new WaitForSeconds(1f);
            StartCoroutine(initFadeToRing(-1));
        }
        else if (animSpeed == -1)
        {
            Ring_box.SetActive(true);
            Ring_panal.SetActive(false);
            fadeToBlack.SetActive(false);
        }
    }
    public void hideAllControls()
	{
        // The joystick is the third child of the second child of thirdPersonControl. stopMovement
        // freezes the character while its UI stays visible.
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        gp_3.SetActive (false);
	}
	public void showAllControls()
	{
        // This only shows gp_3 and leaves the joystick stopped. Movement returns only through
        // loadThirdPersonControls, restart_game_play and home.
        if (thirdPersonControl)
        {
            thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        }
        gp_3.SetActive (true);		
	}
	public void loadCarControls()
	{
        // The on-foot joystick is stopped before its object is turned off, so it is frozen before
        // the vehicle controls take over.
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        vehicleControls.SetActive (true);
		thirdPersonControl.SetActive (false);
	}
	public void loadThirdPersonControls()
	{
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        vehicleControls.SetActive (false);
		thirdPersonControl.SetActive (true);
	}

	/// <summary>
	/// Five seconds of scaled time, then the main objective dialog.
	/// </summary>
	IEnumerator loadScreenDisplay ()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(5f); 
        loadingScreenObject.SetActive(false);
        initializeObjective_Text();

    }

    IEnumerator shower()
    {
        // Hides the swap of the father's children 5 and 7 behind two fades five seconds apart.
        // This is the reverse of delayedCutscene1.
        Gp_Cutscenes[3].SetActive(true);
        StartCoroutine(initFadeToBlack(1f));
        yield return new WaitForSeconds(5f);
        StartCoroutine(initFadeToBlack(1f));
        thirdPersonPlayer_Man.transform.GetChild(5).gameObject.SetActive(false);
        thirdPersonPlayer_Man.transform.GetChild(7).gameObject.SetActive(true);
        Gp_Cutscenes[3].SetActive(false);
    }

    void initializeObjective_Text()
	{
        // Level 1 reads objectiveText[0]. The dialog's text field is reached through child 1, then
        // child 0.
        objective_text(objectiveText[(selectedLevel_Prefs-1)], objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>());
		objective_dailoug.SetActive (true);
		small_dailoug.SetActive (false);
    }
    #endregion

    void Update()
	{
		// A debug path: the complete flag fires only when Escape, the Android back key, is also
		// pressed that frame.
		if (Input.GetKeyDown (KeyCode.Escape) && level_complete_test == true) 
		{
			level_complete_test = false;
			level_complete_dailoug (1f);

		}


		if (level_fail_test == true) 
		{
			level_fail_test = false;
			level_fail_dailoug ();
		}
	}
		

	public void rateUSButton()
	{
		if(SoundManager_Script._instance != null){SoundManager_Script._instance.buttonClickSound();}
		CustomAnalytics.logDesignEvent ("User Rated from Gameplay");
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
	}


	public void hide_all_game_play_buttons()
	{
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}

	public void show_all_game_play_buttons()
	{
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}

	void objective_text( string temp, Text textfield )
	{
		textfield.text = null;
		// The "Day N:" heading is written first, and the objective is then typed after it.
		textfield.text = "Day "+ selectedLevel_Prefs + ":\n";
		StartCoroutine(StartTextAnimation( temp, textfield));
	}
	public void smallobjective_text( string temp)
	{	
		small_dailoug.transform.GetChild(0).GetComponent<Text>().text = temp ;
	}
    public void smallobjective_text_new(string temp)
    {
        StartCoroutine(delayForTextAnimation(temp));
    }
    IEnumerator anim_delay()
    {
        // Runs gp_4's Animator for four seconds, then stops it where it is.
        gp_4.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(4f);
        gp_4.GetComponent<Animator>().enabled = false;
    }
    IEnumerator delayForTextAnimation(string temp)
    {
        // Clears the secondary objective text, then types into it at 0.08 s per character.
        secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text = null;
        for (int i = 0; i < temp.Length; i++)
        {
            secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text = secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text + temp[i];
            yield return new WaitForSeconds(0.08f);
        }
    }
    public void ActiveObject()
    {
        // Leaves the secondary dialog open with its text empty.
        secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text = null;
        secObjective_dailoug.SetActive(true);
    }


    void objective_textSec(int temp)
    {
        StartCoroutine(delayForTextAnimation(secObjective[temp]));
    }
    public void openSecondaryObjective(int temp)
    {
        // secObjective must have an entry at temp; taskHandler passes values up to 38.
        secObjective_dailoug.SetActive(true);
        objective_textSec(temp);
        StartCoroutine(anim_delay());
    }


    IEnumerator StartTextAnimation( string temp, Text textfield)
    {
        for (int i = 0; i < temp.Length; i++)
        {
            textfield.text += temp[i];
            yield return new WaitForSeconds(0.08f);
        }
    }

   

    public void Ok_dailoug_pressed()
    {
        // Fills the objective list first, so the ticks from taskHandler have rows to mark.
        setLevelObjs();
        if (SoundManager_Script._instance != null)
        {SoundManager_Script._instance.buttonClickSound();}

        objective_dailoug.SetActive (false);
		// Turns on the TimeScript component on this object only once the objective has been read.
		gameObject.GetComponent<TimeScript> ().enabled=true;

		if(SoundManager_Script._instance != null){SoundManager_Script._instance.buttonClickSound ();}

		// gp_1 to gp_3 appear two seconds after OK.
		StartCoroutine(disable_game_play_buttons_on_start(2f));        

        // Each level number places its own set of characters. Level 1 places the father only after
        // its cutscene, about eleven seconds later.
        if(selectedLevel_Prefs == 1) {  StartCoroutine(delayedCutscene1());   }
        if(selectedLevel_Prefs == 2) 
		{
	        Player_activation_father ();
			thirdPersonPlayer_Man.transform.GetChild (5).gameObject.SetActive (true);//enabling sprint btn
			thirdPersonPlayer_Man.transform.GetChild (7).gameObject.SetActive (false);//disabling aim btn
		}
        if (selectedLevel_Prefs == 3)
        {
            Player_activation_father();
            // Car activation does not change controls, so in levels 3 to 6 the on-foot controls
            // set by the player activation stay in use, whichever comes first.
            Player_Car_Activation();
        }
        if (selectedLevel_Prefs == 4) 
		{ 
            Player_Car_Activation();
            Player_activation_father();
        }
        if (selectedLevel_Prefs == 5)  {  Player_Car_Activation();  Player_activation_Mom(); }
		if (selectedLevel_Prefs == 6) 
		{
	        Player_Car_Activation ();
			Player_activation_father ();
			// Level 6 turns on child 6 instead of child 5, which levels 1 and 2 use.
			thirdPersonPlayer_Man.transform.GetChild (6).gameObject.SetActive (true);
			thirdPersonPlayer_Man.transform.GetChild (7).gameObject.SetActive (false);
		}
		if(selectedLevel_Prefs == 7) {  Player_activation_Mom(); }
    }

    public void Ok_dailoug_pressedSec()
    {
        if (SoundManager_Script._instance != null)
        { SoundManager_Script._instance.buttonClickSound(); }

        secObjective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null) { SoundManager_Script._instance.buttonClickSound(); }
    }

    IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		// Counts scaled time, so a pause right after OK holds the buttons back.
		yield return new WaitForSeconds (disable_time);
		show_all_game_play_buttons ();
	}

	public void pause_game_play()
	{
		if(SoundManager_Script._instance != null)
		{	
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop();
		}
		// The buttons hide at once; the time scale changes half a second later.
		hide_all_game_play_buttons ();
		StartCoroutine (delayedTimeScaler_Pause ());
		pause_dailoug.SetActive (true);
	}

	/// <summary>
	/// The scale is set just above zero rather than to zero, and only after half a second so the
	/// pause dialog can finish appearing, and only if it is still open; resume_game_play sets it
	/// back to 1.
	/// </summary>
	IEnumerator delayedTimeScaler_Pause()
	{
		yield return new WaitForSeconds (0.5f);
		if (pause_dailoug.activeSelf)
			Time.timeScale = 0.0000001f;
		CustomAnalytics.logDesignEvent ("Interstitial Call Sent Now Show Ad Pause Interstitial");

		ConsoliGSSUtills.showAd(3);
	}

	public void resume_game_play()
	{
		if(SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume();
		}


		// gp_1 always comes back. The full button set returns only when the on-foot camera is not
		// active.
		if(!thirdPersonPlayerCam.activeInHierarchy)
		{
			show_all_game_play_buttons();
			gp_1.SetActive(true);
		}

		gp_1.SetActive (true);

		Time.timeScale = 1.0f;
		pause_dailoug.SetActive (false);
	}

	public void restart_game_play()
	{
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        if (SoundManager_Script._instance != null)
		{SoundManager_Script._instance.buttonClickSound ();}
		// Time.timeScale is global and survives scene loads, so it is reset before reloading this
		// scene.
		Time.timeScale = 1.0f;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	public void home()
	{
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        if (SoundManager_Script._instance != null)
            { SoundManager_Script._instance.buttonClickSound(); }
        Time.timeScale = 1.0f;
		// The time scale is reset here too, since pause may have left it near zero.
		SceneManager.LoadScene ("Main_Menu");
	}

	public void not_now_rate()
	{
		if(SoundManager_Script._instance != null)
            { 
                SoundManager_Script._instance.buttonClickSound(); 
            }
		rate_us_dialoug.SetActive (false);
		// The Not Now button on the rate dialog goes on to the complete dialog.
		level_complete.SetActive (true);
	}

    public void level_fail_dailoug()
    {
        // Runs only if no complete or fail has happened yet.
        if (level_complete_or_fail_event == false)
        {
            CustomAnalytics.logLevelFailed ("User Failed LevelNo  " ,selectedLevel_Prefs+string.Empty);
            level_complete_or_fail_event = true;
            if(SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            Handheld.Vibrate();            
            level_fail.SetActive(true);
            // The current level object is turned off and the audio listener on the sound manager
            // is disabled. The ad follows one second later.
            totalLevels[selectedLevel_Prefs].SetActive(false);
            if(SoundManager_Script._instance != null)
            { 
                SoundManager_Script._instance.GetComponent<AudioListener>().enabled = false; 
            }
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
    }

    public void level_complete_dailoug(float delay)
    {
        StartCoroutine(CompleteLevel(delay));
        // gp_4 hides at once; everything else waits for the delay in CompleteLevel.
        gp_4.SetActive(false);
    }

    IEnumerator CompleteLevel(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (level_complete_or_fail_event == false)
        {
            level_complete_or_fail_event = true;
            CustomAnalytics.logLevelCompleted ("User Completed LevelNo  " ,selectedLevel_Prefs+string.Empty);
            // A level is unlocked only when playing the newest one. Selected 3 with unlock 3 gives
            // 4, while replaying level 2 leaves it at 4.
            if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
                unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
            }

            Handheld.Vibrate();
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            // On the first completion of level 10 the flag is saved and the rate dialog is shown;
            // its not-now button then shows the complete dialog.
            if (PlayerPrefs.GetInt("Selected_level", 1) == 10 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);
                rate_us_dialoug.SetActive(true);
            }            
            else
            {
                rate_us_dialoug.SetActive(false);
                level_complete.SetActive(true);
            }


            if (SoundManager_Script._instance != null)
            { 
            	SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false; 
            }
            // Turning the level off stops its content from running behind the dialog.
            totalLevels[selectedLevel_Prefs].SetActive(false);
            StartCoroutine(delayedTimeScaler_CompleteFail());

        }
        StopCoroutine(CompleteLevel(delay));
    }

	IEnumerator delayedTimeScaler_CompleteFail()
	{
        // One second after the end dialog opens, the ad request is made.
        yield return new WaitForSeconds(1.0f);
		showAds ();
	}

    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {SoundManager_Script._instance.buttonClickSound();}

        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        // With eight level children, level 6 moves to 7 and the scene reloads. Level 7 gives 8,
        // which is not less than 8, so the main menu loads instead.
        if (selectedLevel_Prefs+1 < totalLevels.Length)
        {
            PlayerPrefs.SetInt("Selected_level",PlayerPrefs.GetInt("Selected_level", 1)+1);
            selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
			// These flags are saved for the main menu scene before it loads.
			PlayerPrefs.SetString("Coming_From_GP", "Yes");			
            PlayerPrefs.SetInt("ChartBoastPart", 0);
            SceneManager.LoadScene("Main_Menu");           
        }
    }

   

    void showAds()
    {
        // The first call per scene sends the ad request; later calls do nothing.
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliGSSUtills.showAd(2);
        }

    }


    #region ControlDecleration

    public void Accelerate(float val)
    {
        StartCoroutine(AccelerationDown(val));

    }

    IEnumerator AccelerationDown(float val)
    {
        // Forward input is scaled down and reverse input passes through unchanged. A value of 1.0
        // gives about 0.899.
        if (val > 0)
        {
            hub.Vertical = val / 1.112f;
        }
        else
        {
            hub.Vertical = val;
        }
        // The value is already set by this point. The yield only ends the coroutine after one
        // frame.
        yield return null;
    }

    bool racePressed;
    bool brakePressed;
    public void Brake(bool val)
    {
        // The same value sets the rear brake on the hub and is stored in brakePressed.
        hub.rearBrakeOn = val;
       brakePressed = val;
    }

    public void Steer(float val)
    {
        // Passed straight through; the sign gives the direction.
        hub.Horizontal = val;
    }

	#region Stunts Control

	public void DoAFlip360()
	{
		StartCoroutine(CheckFlip360Finish());
	}

    public void DoAFlip180()
    {
        StartCoroutine(CheckFlip180Finish());
    }

    public void DoABunnyHop()
    {
        // The bunny-hop button stays hidden until the check finishes, so a second hop cannot start
        // while one is being counted.
        stunts.BunnyHop.SetActive(false);
        StartCoroutine(CheckBunnyHopFinish());
    }

    IEnumerator CheckBunnyHopFinish()
    {
        // Waits 0.1 s before reading hub.inStunt, then each frame until it clears. After another
        // 0.5 s, the stunt counts only if the hub is not crashed.
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        if (!hub.crashed)
        {
            BunnyHopCount++;
        }
        stunts.BunnyHop.SetActive(true);
    }

    IEnumerator CheckFlip360Finish()
    {
        // Same check as the bunny hop, except this button is never hidden, so overlapping flips
        // each run their own check.
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		if (!hub.crashed)
		{
			Flip360Count++;
		}
	}

    IEnumerator CheckFlip180Finish()
    {
        // Counts a 180 flip by the same timing as the 360 check.
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        if (!hub.crashed)
        {
            Flip180Count++;
        }
    }

    #endregion

    #endregion
}
