/*
 * Runs whole-level behaviour through the Levels scene. StartLevel or PlayLevel loads it,
 * Gameplay_Script_Handler.gsh is the handler each test drives, and Host.Tap invokes its button
 * methods by name. Time moves with Host.Wait and Host.Step. Checks read the handler's objects, the
 * SoundManager_Script children, PlayerPrefs and the messages in Host.Said. Tests that cover
 * several levels call Host.Reset before each pass so the scene and handler are rebuilt. A helper
 * spot or tool is made at the origin where the scene's own trigger is not used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Gameplay, through the example's Levels scene.</summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// The secondary objective's text sits on its first child.
    /// </summary>
    static Text Secondary(Gameplay_Script_Handler gp) { return gp.secObjective_dailoug.transform.GetChild(0).GetComponent<Text>(); }
    /// <summary>
    /// The sound manager's children carry the audio sources. Child 0 plays the gameplay music and
    /// child 3 the complete or fail sound, as the checks below use them.
    /// </summary>
    static AudioSource Sound(int child) { return SoundManager_Script._instance.transform.GetChild(child).GetComponent<AudioSource>(); }

    /// <summary>A task spot at the origin with the trigger it shows next and its cutscenes with their times.</summary>
    static LevelTaskHandler Spot(GameObject next, GameObject[] cutscenes, params float[] times)
    {
        // The spot is made active with a trigger box at the origin, the same point Walk moves a
        // walker to. The tuple sets the next trigger, the cutscenes and their durations together.
        var spot = Make("spot", typeof(LevelTaskHandler)).GetComponent<LevelTaskHandler>();
        (spot.spawnNextTrigger, spot.CutScenes, spot.Cutscenes_time) = (next, cutscenes, times);
        return spot;
    }

    [Fact]
    public void A_level_starts_alone_with_its_music_loading_screen_and_typed_objective()
    {
        Gameplay_Script_Handler gp = StartLevel(3);
        Transform levels = gp.totalLevels_Parent.transform;
        // There are eleven children, indexed by level number, and only the selected level's child
        // may be active.
        Assert.All(Enumerable.Range(0, 11), n => Assert.Equal(n == 3, levels.GetChild(n).gameObject.activeSelf));
        Assert.Same(SoundManager_Script._instance.gpSound, Sound(0).clip);
        Assert.True(Sound(0).isPlaying);
        // The loading screen lasts between 4.9 and 5.1 s, and the objective appears only once the
        // screen is gone.
        Host.Wait(4.9f);
        Assert.True(gp.loadingScreenObject.activeSelf);
        Assert.False(gp.objective_dailoug.activeSelf);
        Host.Wait(0.2f);
        Assert.False(gp.loadingScreenObject.activeSelf);
        Text text = gp.objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        // objectiveText is zero-based, so level 3 reads entry 2.
        string full = "Day 3:\n" + gp.objectiveText[2];
        int typed = text.text.Length;
        // xUnit's StartsWith takes the expected start first, so the partly typed text must be a
        // prefix of the full objective.
        Assert.StartsWith(text.text, full);
        Host.Wait(0.8f);
        // Ten characters in 0.8 s means one character every 0.08 s. Two more seconds finish the
        // text.
        Assert.Equal(typed + 10, text.text.Length);
        Host.Wait(2);
        Assert.Equal(full, text.text);

        // Tutorial OK closes the tutorial and the intro and brings the loading screen back.
        Host.Tap("Gameplay_Script_Handler", "OkBtnPressedOfTutorial");
        Assert.False(gp.tutorial.activeSelf);
        Assert.False(gp.IntroductionDialog.activeSelf);
        Assert.True(gp.loadingScreenObject.activeSelf);
        gp.tutorial.SetActive(true);
        Host.Tap("Gameplay_Script_Handler", "skipButton_Click");
        Assert.False(gp.tutorial.activeSelf);
    }

    [Fact]
    public void Objective_OK_lists_the_tasks_starts_the_timer_and_spawns_each_levels_people()
    {
        // Seven passes, one per level, each from a reset host, because PlayLevel loads the scene
        // afresh.
        for (int level = 1; level <= 7; level++)
        {
            Host.Reset();
            Gameplay_Script_Handler gp = PlayLevel(level);
            Transform spawns = gp.totalLevels_Parent.transform.GetChild(level);
            // The row label is read from the second row's second child, and the third row must
            // also be shown.
            Assert.Equal("Day " + level + " task 2", gp.ObjectiveTasks.transform.GetChild(1).GetChild(1).GetComponent<Text>().text);
            Assert.True(gp.ObjectiveTasks.transform.GetChild(2).gameObject.activeSelf);
            Assert.True(gp.GetComponent<TimeScript>().enabled);
            Assert.False(gp.gp_1.activeSelf);
            // The gameplay buttons appear within 2.1 s of the OK press.
            Host.Wait(2.1f);
            Assert.True(gp.gp_1.activeSelf && gp.gp_2.activeSelf && gp.gp_3.activeSelf);
            // Level 1 also plays its opening cutscene. Measured from OK, its second child shows by
            // 6.1 s, the cutscene ends by 11.1 s, the swipe hint shows by 12.7 s and the move hint
            // by 17.7 s.
            if (level == 1)
            {
                Assert.True(gp.Gp_Cutscenes[1].activeSelf);
                Assert.False(gp.Gp_Cutscenes[1].transform.GetChild(1).gameObject.activeSelf);
                Host.Wait(4);
                Assert.True(gp.Gp_Cutscenes[1].transform.GetChild(1).gameObject.activeSelf);
                Assert.False(gp.thirdPersonPlayer_Man.activeSelf);
                Host.Wait(5);
                Assert.False(gp.Gp_Cutscenes[1].activeSelf);
                Host.Wait(1.6f);
                Assert.True(gp.Rotate_Swipe.activeSelf);
                Host.Wait(5);
                Assert.True(gp.Press_Move.activeSelf);
            }
            // The father plays every level but 5 and 7, the mother plays those two, and the car is
            // used on levels 3 to 6. For example, level 5 has the mother and the car, and level 2
            // only the father.
            bool father = level != 5 && level != 7, mother = level == 5 || level == 7, car = level >= 3 && level <= 6;
            Assert.Equal(father, gp.thirdPersonPlayer_Man.activeSelf);
            Assert.Equal(mother, gp.thirdPersonPlayer_Casual_lady.activeSelf);
            Assert.Equal(car, gp.playerCar.activeSelf);
            Assert.Equal(car, gp.playerCarEnter.activeSelf);
            GameObject person = father ? gp.thirdPersonPlayer_Man : gp.thirdPersonPlayer_Casual_lady;
            // Spawn child 1 of the level's own parent places the person, and child 0 places the
            // car.
            Assert.Equal(spawns.GetChild(1).position, person.transform.position);
            if (car)
            {
                Assert.Equal(spawns.GetChild(0).position, gp.playerCar.transform.position);
                // The car starts kinematic, so physics does not move it. The car test below checks
                // that entering clears this.
                Assert.True(gp.playerCar.GetComponent<Rigidbody>().isKinematic);
            }
        }
        // After the loop, gsh belongs to level 7, and its objective screen opens and closes by
        // button.
        Host.Tap("Gameplay_Script_Handler", "ObjectiveButton_Click");
        Assert.True(Gameplay_Script_Handler.gsh.ObjectiveTaskscreen.activeSelf);
        Host.Tap("Gameplay_Script_Handler", "OK_ObjectiveButton_Click");
        Assert.False(Gameplay_Script_Handler.gsh.ObjectiveTaskscreen.activeSelf);
    }

    [Fact]
    public void The_timer_counts_down_turns_red_under_thirty_and_fails_the_level_at_zero()
    {
        Gameplay_Script_Handler gp = StartLevel(2);
        var timer = gp.GetComponent<TimeScript>();
        // The value is set before OK, so the countdown starts from 31.
        timer.TimerVal = 31;
        Host.Wait(5.1f);
        Host.Tap("Gameplay_Script_Handler", "Ok_dailoug_pressed");
        // After about one second the timer reads 30 in mm:ss form and is not yet red. At 29 it
        // turns red, so red starts below thirty.
        Host.Wait(1.01f);
        Assert.Equal("00:30", timer.TimerText.text);
        Assert.NotEqual(Color.red, timer.TimerText.color);
        Host.Wait(1);
        Assert.Equal("00:29", timer.TimerText.text);
        Assert.Equal(Color.red, timer.TimerText.color);
        // With mm_ss off, only the seconds show.
        timer.mm_ss = false;
        Host.Wait(1);
        Assert.Equal("28", timer.TimerText.text);
        Assert.False(gp.level_fail.activeSelf);
        // By this check 31.61 s have passed since OK, past the 31 s the timer held.
        Host.Wait(28.6f);
        Assert.True(gp.level_fail.activeSelf);
    }

    [Fact]
    public void Each_task_ticks_the_last_row_and_types_the_next_objective()
    {
        Gameplay_Script_Handler gp = PlayLevel(4);
        GameObject cutscene = Scenes.Obj("spotCutscene", null, false);
        // The spot and its one-second cutscene exist before any task is handled.
        Spot(null, new[] { cutscene }, 1);
        Host.Step();
        // The first call shows the secondary objective within 0.6 s and leaves row 0's image
        // without a sprite. The second call sets the tick sprite there and moves on to the next
        // text.
        gp.taskHandler(1);
        Host.Wait(0.6f);
        Assert.True(gp.secObjective_dailoug.activeSelf);
        Assert.Equal("Task 33", Secondary(gp).text);
        Assert.Null(gp.ObjectiveTasks.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite);
        gp.taskHandler(1);
        Host.Wait(0.6f);
        Assert.Equal("Task 34", Secondary(gp).text);
        Assert.Same(gp.ticImage, gp.ObjectiveTasks.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite);

        // With the father hidden, task 3 is expected to bring him back at the car's entry point
        // while the spot's cutscene plays for its one second.
        gp.thirdPersonPlayer_Man.SetActive(false);
        gp.taskHandler(3);
        Assert.True(cutscene.activeSelf);
        Assert.True(gp.thirdPersonPlayer_Man.activeSelf);
        Assert.Equal(gp.playerCarEnter.transform.position, gp.thirdPersonPlayer_Man.transform.position);
        Host.Wait(1.1f);
        Assert.False(cutscene.activeSelf);

        // Forcing the count to 4 makes this the last task. The complete dialog then appears
        // between 13 and 13.3 s.
        gp.levelTasks = 4;
        gp.taskHandler(4);
        Host.Wait(13);
        Assert.False(gp.level_complete.activeSelf);
        Host.Wait(0.3f);
        Assert.True(gp.level_complete.activeSelf);
    }

    [Fact]
    public void Parking_spots_and_message_zones_advance_the_tasks()
    {
        Gameplay_Script_Handler gp = PlayLevel(6);
        GameObject next = Scenes.Obj("nextTrigger", null, false);
        LevelTaskHandler spot = Spot(next, new GameObject[0], 1);
        Host.Step();
        // Example: one second on the spot fills between 0.2 and 0.3, about a quarter. A full fill
        // therefore takes about four seconds, which the 4.5 s wait below allows.
        Walk(gp.playerCar, spot.gameObject);
        Host.Wait(1);
        Assert.True(gp.imageFiller.gameObject.activeSelf);
        Assert.InRange(gp.imageFiller.fillAmount, 0.2f, 0.3f);
        // Driving off resets the fill to zero and hides it within one frame.
        gp.playerCar.transform.position = new Vector3(0, 0, 40);
        Host.Step();
        Assert.Equal(0, gp.imageFiller.fillAmount);
        Assert.False(gp.imageFiller.gameObject.activeSelf);

        Walk(gp.playerCar, spot.gameObject);
        Host.Wait(4.5f);
        // A full fill counts one task, shows the next trigger and hides the spot.
        Assert.Equal(1, gp.levelTasks);
        Assert.True(next.activeSelf);
        Assert.False(spot.gameObject.activeSelf);

        // This spot has no cutscenes. With levelTasks set to 4, the final spot completes the
        // level, and the dialog follows within six seconds.
        LevelTaskHandler finalSpot = Spot(null, new GameObject[0]);
        finalSpot.finalSpot = true;
        gp.levelTasks = 4;
        Host.Step();
        Walk(gp.playerCar, finalSpot.gameObject);
        Host.Wait(4.5f);
        Assert.True(finalSpot.levelCompleted);
        Host.Wait(6);
        Assert.True(gp.level_complete.activeSelf);

        Host.Reset();
        gp = PlayLevel(2);
        // Level 2 on foot: the task counts at once on entry, but the next trigger appears only
        // between 1.4 and 1.6 s.
        LevelTaskHandler onFoot = Spot(next = Scenes.Obj("nextTrigger", null, false), new GameObject[0], 1);
        var message = Make("message", typeof(messageHandler)).GetComponent<messageHandler>();
        message.transform.position = new Vector3(0, 0, 10);
        message.gsh = gp;
        message.ObjectiveText = "Go home";
        // The stranger is placed at -10 so that it does not start inside the spot at the origin.
        GameObject stranger = Make("stranger");
        stranger.transform.position = new Vector3(0, 0, -10);
        Host.Step();
        // An untagged walker must not open the secondary dialog.
        Walk(stranger, message.gameObject);
        Assert.False(gp.secObjective_dailoug.activeSelf);
        Walk(gp.thirdPersonPlayer_Man, onFoot.gameObject);
        Assert.Equal(1, gp.levelTasks);
        Host.Wait(1.4f);
        Assert.False(next.activeSelf);
        Host.Wait(0.2f);
        Assert.True(next.activeSelf);
        // The message zone is switched on only now. The father's entry then shows its text within
        // a second.
        message.active = true;
        Walk(gp.thirdPersonPlayer_Man, message.gameObject);
        Host.Wait(1);
        Assert.Equal("Go home", Secondary(gp).text);

        Host.Reset();
        gp = PlayLevel(4);
        gp.levelTasks = 1;
        GameObject cutscene = Scenes.Obj("spotCutscene", null, false);
        spot = Spot(null, new[] { cutscene }, 1);
        Host.Step();
        Walk(gp.playerCar, spot.gameObject);
        // Steps until the spot hides itself, capped at 400 frames, so a spot that never finishes
        // still ends the loop and fails the next check.
        for (int i = 0; i < 400 && spot.gameObject.activeSelf; i++) Host.Step();
        // With levelTasks at 1, the level-4 spot plays its cutscene, which closes after its one
        // second.
        Assert.True(cutscene.activeSelf);
        Host.Wait(1.1f);
        Assert.False(cutscene.activeSelf);
    }

    [Fact]
    public void Completing_a_level_shows_the_dialog_once_and_unlocks_only_from_the_highest_level()
    {
        // The unlocked level equals the one being played, so completing it is what moves the
        // unlock to 4.
        PlayerPrefs.SetInt("unlockLevel", 3);
        Gameplay_Script_Handler gp = StartLevel(3);
        // The tap passes 1 as the argument, and the dialog appears between 0.9 and 1.1 s later.
        Host.Tap("Gameplay_Script_Handler", "level_complete_dailoug", 1f);
        Host.Wait(0.9f);
        Assert.False(gp.level_complete.activeSelf);
        Host.Wait(0.2f);
        Assert.True(gp.level_complete.activeSelf);
        Assert.False(gp.totalLevels_Parent.transform.GetChild(3).gameObject.activeSelf);
        Assert.Same(SoundManager_Script._instance.levelComplete, Sound(3).clip);
        Assert.True(Sound(3).isPlaying);
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
        // Further complete and fail calls must change nothing: no fail dialog, no second unlock,
        // and only one vibrate and one interstitial message in total.
        gp.level_complete_dailoug(0);
        gp.level_fail_dailoug();
        Host.Wait(1.1f);
        Assert.False(gp.level_fail.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(1, SaidCount("device: vibrate"));
        Assert.Equal(1, SaidCount("ad: interstitial 2"));

        // Next selects level 4 and reloads the scene with its child active.
        Host.Tap("Gameplay_Script_Handler", "next_button_pressed");
        Host.Step();
        Assert.Equal(4, PlayerPrefs.GetInt("Selected_level"));
        Assert.True(Gameplay_Script_Handler.gsh.totalLevels_Parent.transform.GetChild(4).gameObject.activeSelf);

        Host.Reset();
        PlayerPrefs.SetInt("unlockLevel", 4);
        // Completing level 2 while 4 is unlocked leaves the unlock alone.
        gp = StartLevel(2);
        gp.level_complete_dailoug(0);
        Host.Step(2);
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));

        Host.Reset();
        // Level 10: completing sets rateDialoug_show and shows the rate dialog in place of the
        // complete dialog. Not now then brings up the complete dialog.
        gp = StartLevel(10);
        gp.level_complete_dailoug(0);
        Host.Step(2);
        Assert.Equal(1, PlayerPrefs.GetInt("rateDialoug_show"));
        Assert.True(gp.rate_us_dialoug.activeSelf);
        Assert.False(gp.level_complete.activeSelf);
        Host.Tap("Gameplay_Script_Handler", "not_now_rate");
        Assert.True(gp.level_complete.activeSelf);
        // Next from level 10 goes back to the main menu instead of on to a further level.
        Host.Tap("Gameplay_Script_Handler", "next_button_pressed");
        Host.Step();
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("Levels");
        Host.Step();
        gp = Gameplay_Script_Handler.gsh;
        // With the pref already 1, a second completion shows the complete dialog and not the rate
        // dialog.
        gp.level_complete_dailoug(0);
        Host.Step(2);
        Assert.True(gp.level_complete.activeSelf);
        Assert.False(gp.rate_us_dialoug.activeSelf);
    }

    [Fact]
    public void The_complete_zone_holds_the_player_shows_its_effect_and_completes()
    {
        // Runs once without and once with a completion cutscene, each pass from a reset.
        foreach (bool cutscene in new[] { false, true })
        {
            Host.Reset();
            Gameplay_Script_Handler gp = StartLevel(1);
            // Activates the father so he can walk into level 1's zone, which is its child 2.
            gp.Player_activation_father();
            Transform zone = gp.totalLevels_Parent.transform.GetChild(1).GetChild(2);
            var complete = zone.GetComponent<LevelCompletehandler>();
            complete.HasCutSceneOnComplete = cutscene;
            Host.Step();
            Walk(gp.thirdPersonPlayer_Man, zone.gameObject);
            // Entering the zone holds the player by making his body kinematic.
            Assert.True(gp.thirdPersonPlayer_Man.GetComponent<Rigidbody>().isKinematic);
            // The zone's effect, child 0, appears between 2.4 and 2.6 s. Without a cutscene the
            // complete dialog is up at 5.2 s. With one, the finish dialog shows "Well done" at 6.2
            // s, and the complete dialog follows by 8.8 s.
            Host.Wait(2.4f);
            Assert.False(zone.GetChild(0).gameObject.activeSelf);
            Host.Wait(0.2f);
            Assert.True(zone.GetChild(0).gameObject.activeSelf);
            Host.Wait(cutscene ? 3.6f : 2.6f);
            Assert.Equal(cutscene, complete.LevelFinishDialog.activeSelf);
            Assert.Equal(cutscene ? "Well done" : "", complete.LevelFinishDialog.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
            Assert.Equal(!cutscene, gp.level_complete.activeSelf);
            Host.Wait(cutscene ? 2.6f : 0);
            Assert.True(gp.level_complete.activeSelf);
        }
    }

    [Fact]
    public void Failing_a_level_shows_the_fail_dialog_once()
    {
        Gameplay_Script_Handler gp = StartLevel(2);
        // The second tap checks that a repeat adds nothing: one dialog, one vibrate and one
        // interstitial message.
        Host.Tap("Gameplay_Script_Handler", "level_fail_dailoug");
        Host.Tap("Gameplay_Script_Handler", "level_fail_dailoug");
        Host.Wait(1.1f);
        Assert.True(gp.level_fail.activeSelf);
        Assert.Same(SoundManager_Script._instance.levelFail, Sound(3).clip);
        Assert.True(Sound(3).isPlaying);
        Assert.Equal(1, SaidCount("device: vibrate"));
        Assert.Equal(1, SaidCount("ad: interstitial 2"));
    }

    [Fact]
    public void Pause_nearly_stops_time_and_resume_restart_and_home_leave_it()
    {
        Gameplay_Script_Handler gp = PlayLevel(2);
        // Waits for the gameplay buttons to appear, since pause must hide them.
        Host.Wait(2.1f);
        var timer = gp.GetComponent<TimeScript>();
        Host.Tap("Gameplay_Script_Handler", "pause_game_play");
        Assert.True(gp.pause_dailoug.activeSelf);
        Assert.False(gp.gp_1.activeSelf || gp.gp_2.activeSelf || gp.gp_3.activeSelf);
        // Reads the timer 0.5 s into the pause. Five more seconds must then leave it unchanged,
        // with timeScale near zero rather than exactly zero.
        Host.Wait(0.5f);
        float left = timer.TimerVal;
        Host.Wait(5);
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal(left, timer.TimerVal);
        Host.Tap("Gameplay_Script_Handler", "resume_game_play");
        Assert.Equal(1, Time.timeScale);
        Assert.False(gp.pause_dailoug.activeSelf);
        Assert.True(gp.gp_1.activeSelf);
        // Back at full speed, the timer drops again within 1.1 s. A quick pause and resume must
        // also end with timeScale at 1.
        Host.Wait(1.1f);
        Assert.True(timer.TimerVal < left);
        Host.Tap("Gameplay_Script_Handler", "pause_game_play");
        Host.Tap("Gameplay_Script_Handler", "resume_game_play");
        Host.Wait(1);
        Assert.Equal(1, Time.timeScale);

        // Restart reloads Levels and makes a new handler, and home on that handler reaches the
        // main menu.
        Host.Tap("Gameplay_Script_Handler", "restart_game_play");
        Host.Step();
        Assert.NotSame(gp, Gameplay_Script_Handler.gsh);
        Assert.Equal("Levels", SceneManager.GetActiveScene().name);
        Host.Tap("Gameplay_Script_Handler", "home");
        Host.Step();
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Entering_the_car_hands_over_control_and_the_car_controls_drive_it()
    {
        // Level 3 enters the car as the father and level 5 as the mother.
        foreach (int level in new[] { 3, 5 })
        {
            Host.Reset();
            Gameplay_Script_Handler gp = PlayLevel(level);
            GameObject person = level == 3 ? gp.thirdPersonPlayer_Man : gp.thirdPersonPlayer_Casual_lady;
            Walk(person, gp.playerCarEnter);
            Assert.True(gp.fadeToBlack.activeSelf);
            // Control passes between 1.9 and 2.1 s after the fade starts. The car body then stops
            // being kinematic and the person is hidden.
            Host.Wait(1.9f);
            Assert.False(gp.playerCar.GetComponent<RCC_CarControllerV3>().canControl);
            Host.Wait(0.2f);
            Assert.True(gp.playerCar.GetComponent<RCC_CarControllerV3>().canControl);
            Assert.False(gp.playerCar.GetComponent<Rigidbody>().isKinematic);
            Assert.False(person.activeSelf);
            Assert.True(gp.vehicleCam.activeSelf && gp.vehicleControls.activeSelf && gp.Car_map.activeSelf);
            Assert.False(gp.thirdPersonControl.activeSelf);
            // The level's zone, child 2, is live once driving starts. On level 3, driving into it
            // completes the level within 5.2 s.
            GameObject zone = gp.totalLevels_Parent.transform.GetChild(level).GetChild(2).gameObject;
            Assert.True(zone.activeSelf);
            if (level != 3) continue;
            Walk(gp.playerCar, zone);
            Host.Wait(5.2f);
            Assert.True(gp.level_complete.activeSelf);
        }
        // From here g is level 5's handler. The entry object and the mother are switched back on
        // with the entry's flags flipped, so walking in again hands back on-foot control.
        Gameplay_Script_Handler g = Gameplay_Script_Handler.gsh;
        var entry = g.playerCarEnter.GetComponent<PlayerEntering_Car>();
        entry.enableCarControls = false;
        entry.enableThirdPersonControl = true;
        g.playerCarEnter.SetActive(true);
        g.thirdPersonPlayer_Casual_lady.SetActive(true);
        // The mother is moved away and stepped first, so the walk below is a fresh entry.
        g.thirdPersonPlayer_Casual_lady.transform.position = new Vector3(0, 0, 99);
        Host.Step();
        Walk(g.thirdPersonPlayer_Casual_lady, g.playerCarEnter);
        Host.Wait(2.1f);
        Assert.True(g.thirdPersonControl.activeSelf);
        Assert.False(g.vehicleControls.activeSelf);

        // Forward throttle is divided by 1.112 while reverse passes straight through: 1 gives
        // about 0.899, and -1 stays -1.
        Host.Tap("Gameplay_Script_Handler", "Accelerate", 1f);
        Assert.Equal(1 / 1.112f, g.hub.Vertical);
        Host.Tap("Gameplay_Script_Handler", "Accelerate", -1f);
        Assert.Equal(-1, g.hub.Vertical);
        // Brake sets the rear brake flag, and Steer stores its value as the horizontal input.
        Host.Tap("Gameplay_Script_Handler", "Brake", true);
        Host.Tap("Gameplay_Script_Handler", "Steer", -0.5f);
        Assert.True(g.hub.rearBrakeOn);
        Assert.Equal(-0.5f, g.hub.Horizontal);
        Host.Tap("Gameplay_Script_Handler", "Honk_horn");
        Assert.True(g.Horn.GetComponent<AudioSource>().isPlaying);
        Host.Tap("Gameplay_Script_Handler", "Honk_hornoff");
        Assert.False(g.Horn.GetComponent<AudioSource>().isPlaying);

        // With inStunt set, the bunny-hop button hides. 0.6 s after inStunt clears, each requested
        // stunt has counted once and the button is back.
        g.hub.inStunt = true;
        Host.Tap("Gameplay_Script_Handler", "DoAFlip360");
        Host.Tap("Gameplay_Script_Handler", "DoABunnyHop");
        Assert.False(g.stunts.BunnyHop.activeSelf);
        Host.Wait(1);
        g.hub.inStunt = false;
        Host.Wait(0.6f);
        Assert.Equal(1, g.Flip360Count);
        Assert.Equal(1, g.BunnyHopCount);
        Assert.True(g.stunts.BunnyHop.activeSelf);
        // With crashed set, a 180 flip request is not counted.
        g.hub.crashed = true;
        Host.Tap("Gameplay_Script_Handler", "DoAFlip180");
        Host.Wait(0.7f);
        Assert.Equal(0, g.Flip180Count);
    }

    [Fact]
    public void A_touched_door_opens_with_the_door_button_and_a_ladder_shows_the_action_button()
    {
        Gameplay_Script_Handler gp = PlayLevel(2);
        // Builds houses/house1/doors/door1, so the door is the second child at both levels of the
        // hierarchy.
        GameObject houses = Scenes.Obj("houses");
        Scenes.Obj("house0", houses.transform);
        GameObject doors = Scenes.Obj("doors", Scenes.Obj("house1", houses.transform).transform);
        Scenes.Obj("door0", doors.transform);
        GameObject door = Scenes.Obj("door1", doors.transform, true, typeof(BoxCollider), typeof(CollisoinDetect));
        door.transform.position = new Vector3(0, 0, 10);
        Host.Step();
        Walk(gp.thirdPersonPlayer_Man, door);
        // Touching the door records the house and door indexes, both 1 here.
        Assert.Equal(1, GameConstants.HouseNo);
        Assert.Equal(1, GameConstants.doorNo);
        gp.DoorOpenBtn.SetActive(true);
        // The button opens gp.Door[1]: its Animator runs, its collider becomes a trigger, and the
        // button hides.
        Host.Tap("Gameplay_Script_Handler", "DoorOpenBtnPressed");
        Assert.True(gp.Door[1].GetComponent<Animator>().enabled);
        Assert.True(gp.Door[1].GetComponent<BoxCollider>().isTrigger);
        Assert.False(gp.DoorOpenBtn.activeSelf);

        // Reset to 0 so that a ladder writing its house number would be noticed.
        GameConstants.HouseNo = 0;
        GameObject ladder = Scenes.Obj("ladder", doors.transform, true, typeof(BoxCollider), typeof(CollisoinDetect));
        ladder.transform.position = new Vector3(0, 0, 20);
        // As a ladder, the same script shows the action button and leaves the house number alone.
        ladder.GetComponent<CollisoinDetect>().Ladder = true;
        Host.Step();
        Walk(gp.thirdPersonPlayer_Man, ladder);
        Assert.True(gp.ActionButton.activeSelf);
        Assert.Equal(0, GameConstants.HouseNo);
    }

    [Fact]
    public void Tools_take_the_mothers_place_and_off_restores_on_foot_control()
    {
        Gameplay_Script_Handler gp = PlayLevel(7);
        // The joystick's stopMovement flag is how the test sees on-foot movement being held.
        InvectorJoystick stick = gp.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>();
        var tools = new[] { ("sprayWater_ON", "sprayWater_OFF", gp.hoseInHand_Person, gp.sprayWater),
            ("Vaccuum_On", "Vaccum_Off", gp.VaccumMan, gp.vaccumbutton), ("Guitar_On", "Guitar_Off", gp.Guitar_Mom, gp.Guitar_button) };
        // Each tool puts its person at the mother's position, plays its sound, shows the task
        // slider and holds the joystick. Off undoes all of these but the slider and leaves
        // third-person control on.
        foreach (var (on, off, person, sound) in tools)
        {
            Host.Tap("Gameplay_Script_Handler", on);
            Assert.True(person.activeSelf);
            Assert.Equal(gp.thirdPersonPlayer_Casual_lady.transform.position, person.transform.position);
            Assert.True(sound.GetComponent<AudioSource>().isPlaying);
            Assert.True(gp.taskslider.gameObject.activeSelf);
            Assert.True(stick.stopMovement);
            Host.Tap("Gameplay_Script_Handler", off);
            Assert.False(person.activeSelf);
            Assert.False(sound.GetComponent<AudioSource>().isPlaying);
            Assert.False(stick.stopMovement);
            Assert.True(gp.thirdPersonControl.activeSelf);
        }
        // The slider value after the three on/off pairs is 0.1.
        Assert.Equal(0.1f, gp.taskslider.value);

        var water = Make("waterTrigger", typeof(WaterTrigger)).GetComponent<WaterTrigger>();
        water.SprayWater = Scenes.Obj("spray", null, false);
        Host.Step();
        // Entering the water trigger hides third-person control and shows the spray object.
        Walk(gp.thirdPersonPlayer_Casual_lady, water.gameObject);
        Assert.False(gp.thirdPersonControl.activeSelf);
        Assert.True(water.SprayWater.activeSelf);
    }

    /// <summary>A tool aimed along +z at a box with that tag.</summary>
    static GameObject Aim(System.Type script, string tag)
    {
        // Five units ahead along z, within the ten-unit rayDistance set below, so a ray along +z
        // from the tool reaches it.
        GameObject target = Scenes.Obj("target", null, true, typeof(BoxCollider));
        target.tag = tag;
        target.transform.position = new Vector3(0, 0, 5);
        GameObject tool = Scenes.Obj("tool", null, true, script);
        // Set by reflection because the script is known here only as a Type.
        script.GetField("rayDistance").SetValue(tool.GetComponent(script), 10f);
        return tool;
    }

    [Fact]
    public void Draining_tasks_empty_their_slider_and_complete_the_level()
    {
        Gameplay_Script_Handler gp = StartLevel(1);
        GameObject tool = Aim(typeof(ValueOfSlider), "water");
        // Ten frames leave the slider at 0.96, checked to three places. Five more seconds hide it,
        // and the level completes 2.1 s after that, with no coroutine of the tool still running.
        Host.Step(10);
        Assert.Equal(0.96f, gp.taskslider.value, 3);
        Host.Wait(5);
        Assert.False(gp.taskslider.gameObject.activeSelf);
        Host.Wait(2.1f);
        Assert.True(gp.level_complete.activeSelf);
        Assert.DoesNotContain(Host.coroutines, c => c.owner.gameObject == tool);

        // Planting at level 7 and the fire hose at levels 2 and 3: after 24 s the fire slider is
        // hidden in every case, yet level 3 does not complete.
        foreach (var (level, script, tag) in new[] { (7, typeof(PlantingScenario), "water"), (2, typeof(FireHoseRaycast_Detector), "Fire"), (3, typeof(FireHoseRaycast_Detector), "Fire") })
        {
            Host.Reset();
            gp = StartLevel(level);
            tool = Aim(script, tag);
            Host.Wait(24);
            Assert.False(gp.fireSlider.gameObject.activeSelf);
            Assert.Equal(level != 3, gp.level_complete.activeSelf);
            Assert.DoesNotContain(Host.coroutines, c => c.owner.gameObject == tool);
        }

        Host.Reset();
        gp = StartLevel(6);
        // The guitar is filled before it wakes. The level completes between 21 and 25 s, and two
        // seconds later none of its coroutines remain.
        var guitar = Scenes.Obj("guitar", null, false, typeof(guitarplaying)).GetComponent<guitarplaying>();
        Scenes.Fill(guitar, false);
        guitar.gameObject.SetActive(true);
        Host.Wait(21);
        Assert.False(gp.level_complete.activeSelf);
        Host.Wait(4);
        Assert.True(gp.level_complete.activeSelf);
        Host.Wait(2);
        Assert.DoesNotContain(Host.coroutines, c => c.owner == guitar);
    }

    [Fact]
    public void The_vacuum_chain_moves_one_step_and_the_task_slider_drains_and_refills()
    {
        Gameplay_Script_Handler gp = PlayLevel(5);
        var vacuum = Scenes.Obj("vacuum", null, false, typeof(ValueOfVaccumSlider)).GetComponent<ValueOfVaccumSlider>();
        Scenes.Fill(vacuum, false);
        // Only the first trigger starts on. The chain array lists the three triggers and then the
        // next trigger, in order.
        vacuum.vaccum_trigger1.SetActive(true);
        vacuum.gameObject.SetActive(true);
        GameObject[] chain = { vacuum.vaccum_trigger1, vacuum.vaccum_trigger2, vacuum.vaccum_trigger3, vacuum.nexttrigger };
        // Each pass drops the slider to 0 briefly, then fills it. Within 2.1 s exactly one chain
        // element, the following one, is active, so pass 3 leaves nexttrigger on.
        for (int step = 1; step <= 3; step++)
        {
            gp.taskslider.value = 0;
            Host.Wait(0.2f);
            gp.taskslider.value = 1;
            Host.Wait(2.1f);
            Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(i == step, chain[i].activeSelf));
        }

        var drain = Scenes.Obj("drain", null, false, typeof(TaskSlider)).GetComponent<TaskSlider>();
        drain.Task_Slider = gp.taskslider;
        drain.gameObject.SetActive(true);
        // From 1, the drain lowers the slider by 0.3 in one second and reaches zero near 3.3 s. By
        // 4.2 s the slider is hidden and back at 1.
        Host.Wait(1);
        Assert.Equal(0.7f, gp.taskslider.value, 3);
        Host.Wait(3.2f);
        Assert.False(gp.taskslider.gameObject.activeSelf);
        Assert.Equal(1, gp.taskslider.value);
    }

    [Fact]
    public void Picks_show_the_chosen_item_after_the_fade()
    {
        Gameplay_Script_Handler gp = PlayLevel(2);
        var picks = new[] { ("flower_selected", gp.flowers, gp.flower_panal), ("Dress_selected", gp.Shoppingbag, gp.Dress_panal), ("Ring_selected", gp.Ring_box, gp.Ring_panal) };
        // Each pick fades to black at once. Between 0.9 and 1.1 s the item appears, its panel
        // closes and the fade ends.
        foreach (var (pick, item, panel) in picks)
        {
            panel.SetActive(true);
            Host.Tap("Gameplay_Script_Handler", pick);
            Assert.True(gp.fadeToBlack.activeSelf);
            Host.Wait(0.9f);
            Assert.False(item.activeSelf);
            Host.Wait(0.2f);
            Assert.True(item.activeSelf);
            Assert.False(panel.activeSelf);
            Assert.False(gp.fadeToBlack.activeSelf);
        }
        // After all three picks, child 7 of Small_boxes and the phone ring are shown.
        Assert.True(gp.Small_boxes.transform.GetChild(7).gameObject.activeSelf);
        Assert.True(gp.phone_ring.activeSelf);
    }
}
