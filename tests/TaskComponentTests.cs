/*
 * Builds each level task component by hand, either from Scenes.Obj objects wired into its fields
 * or through Place with its fields filled, and drives it in three ways: tapping its methods,
 * walking the player or a stranger into its trigger, and advancing time. The assertions check what
 * each task is expected to leave behind: which screens and buttons are active or interactable,
 * where tapped items move, which texture or text shows, and whether the handler from StartLevel
 * reports the level complete or failed. Timed steps are bracketed between two waits. Host.Reset
 * between phases starts a fresh scene, so objects from one phase cannot react in the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level task components: cleaning, cooking, clothes, conversation, quiz, homework, piano, tutorial, fighter mother, terrain.</summary>
public class TaskComponentTests : GameTest
{
    /// <summary>
    /// Makes an active object with Button and Image under parent, with its interactable flag preset
    /// so a task can start with later tools locked.
    /// </summary>
    static GameObject Button(string name, Transform parent, bool interactable = true)
    {
        GameObject b = Scenes.Obj(name, parent, true, typeof(Button), typeof(Image));
        b.GetComponent<Button>().interactable = interactable;
        return b;
    }

    [Fact]
    public void Cleaning_the_sofa_takes_spray_brush_and_sponge_in_turn()
    {
        // The whole scene is rebuilt for each value of treatment, because the three tools share
        // one spot, screen, drops object and bandage set.
        foreach (bool treatment in new[] { false, true })
        {
            Host.Reset();
            GameObject screen = Scenes.Obj("screen", null, false), drops = Scenes.Obj("drops", null, false);
            GameObject spot = Scenes.Obj("spot", null, true, typeof(Image));
            // The spot sits at x = 10 and the tools at x = 0, so a tool's move onto the spot and
            // back can be read from its x position.
            spot.transform.position = new Vector3(10, 0, 0);
            GameObject[] bandages = { Scenes.Obj("bandage1", null, false), Scenes.Obj("bandage2", null, false), Scenes.Obj("bandage3", null, false) };
            GameObject[] tools = { Button("spray", screen.transform), Button("brush", screen.transform, false), Button("sponge", screen.transform, false) };
            // Each tool gets its own CleaningSofa wired to the shared objects. Brush marks tool 1
            // and Sponge marks tool 2, and only tool 1 gets no WaterDrops.
            for (int i = 0; i < 3; i++)
            {
                var tool = tools[i].AddComponent<CleaningSofa>();
                tool.spot = spot;
                tool.CleaningSofaScreen = screen;
                tool.treatment = treatment;
                (tool.bandage1, tool.bandage2, tool.bandage3) = (bandages[0], bandages[1], bandages[2]);
                (tool.BrushBtn, tool.SpongsBtn) = (tools[1], tools[2]);
                (tool.WaterDrops, tool.Brush, tool.Sponge) = (i != 1 ? drops : null, i == 1, i == 2);
            }
            // A separate placed CleaningSofa acts as the trigger that opens the shared screen when
            // the player walks in.
            Walk(Player(), Place<CleaningSofa>(c => c.CleaningSofaScreen = screen).gameObject);
            Assert.True(screen.activeSelf);
            for (int i = 0; i < 3; i++)
            {
                // A tool accepts one tap only; the repeated tap must be refused while its move is
                // under way.
                Assert.True(Host.Tap(tools[i], "ClickOnSpray"));
                Assert.False(Host.Tap(tools[i], "ClickOnSpray"));
                Host.Wait(1);
                Assert.Equal(10, tools[i].transform.position.x);
                // One second after the tap, the tool sits on the spot and leaves its effect. In
                // treatment mode, bandage i shows; otherwise the spray shows the drops, the brush
                // fades the spot below 0.4 alpha, and the sponge hides both the spot and the
                // drops.
                Assert.True(treatment ? bandages[i].activeSelf : i == 0 ? drops.activeSelf : i == 1 ? spot.GetComponent<Image>().color.a < 0.4f : !spot.activeSelf && !drops.activeSelf);
                if (i < 2) Assert.True(tools[i + 1].GetComponent<Button>().interactable);
                // By 2.05 seconds after the tap, the tool is back at x = 0.
                Host.Wait(1.05f);
                Assert.Equal(0, tools[i].transform.position.x);
            }
            // The screen closes between 1.9 and 2.1 seconds after the last tool has returned.
            Host.Wait(1.9f);
            Assert.True(screen.activeSelf);
            Host.Wait(0.2f);
            Assert.False(screen.activeSelf);
        }

        GameObject second = Scenes.Obj("trigger2Screen");
        GameObject[] items = { Button("item1", null), Button("item2", null), Button("item3", null) };
        foreach (GameObject item in items) item.AddComponent<CleaningSofa>().spot = item;
        // Item 2's Button is disabled beforehand so that the reset's re-enabling can be seen.
        items[1].GetComponent<Button>().enabled = false;
        // With resetValues and trigger2 set, the placed component must re-enable every reset item
        // and leave only the first one interactable. It must also point each item's
        // CleaningTrigger at trigger2Screen and hide bandage1 again.
        var reset = Place<CleaningSofa>(c => { c.bandage1.SetActive(true); c.resetValues = c.trigger2 = true; c.trigger2Screen = second; (c.resetItem1, c.resetItem2, c.resetItem3) = (items[0], items[1], items[2]); });
        Host.Step();
        Assert.All(items, i => Assert.True(i.GetComponent<Button>().enabled));
        Assert.Equal(new[] { true, false, false }, items.Select(i => i.GetComponent<Button>().interactable));
        Assert.All(items, i => Assert.Same(second, i.GetComponent<CleaningSofa>().CleaningTrigger));
        Assert.False(reset.bandage1.activeSelf);
    }

    [Fact]
    public void Cooking_drops_four_items_into_the_pot_and_closes()
    {
        GameObject canvas = Scenes.Obj("cooking_canvas", null, false), row = Scenes.Obj("buttons", canvas.transform);
        // Only the first of the four items starts interactable. Each item gets the canvas,
        // breakfast mode and the pot, and its remaining fields are filled by Scenes.Fill.
        var items = Enumerable.Range(0, 4).Select(i => Button("item" + i, row.transform, i == 0).AddComponent<CookCerelac>()).ToArray();
        GameObject pot = Scenes.Obj("pot");
        pot.transform.position = new Vector3(5, 0, 0);
        foreach (CookCerelac item in items)
        {
            (item.cooking_canvas, item.breakfast, item.pot) = (canvas, true, pot);
            Scenes.Fill(item, false);
        }
        (items[0].milk, items[0].water, items[1].cerelacitem, items[2].bread, items[3].egg) = (true, true, true, true, true);
        // A separate placed CookCerelac sharing the canvas is the trigger that opens it.
        CookCerelac trigger = Place<CookCerelac>(c => c.cooking_canvas = canvas);
        Walk(Player(), trigger.gameObject);
        Assert.True(canvas.activeSelf);
        // Tapping the milk-and-water item unlocks only the next item and refuses a second tap. One
        // second later the item has moved onto the pot, shrunk to zero x scale and shown its water
        // image.
        Host.Tap(items[0].gameObject, "itemClicked");
        Assert.True(items[1].GetComponent<Button>().interactable);
        Assert.False(items[2].GetComponent<Button>().interactable);
        Assert.False(Host.Tap(items[0].gameObject, "itemClicked"));
        Host.Wait(1);
        Assert.True(items[0].waterImage.activeSelf);
        Assert.Equal(pot.transform.position, items[0].transform.position);
        Assert.Equal(0, items[0].transform.localScale.x);
        // The cerelac item unlocks the bread and egg items together.
        Host.Tap(items[1].gameObject, "itemClicked");
        Assert.True(items[2].GetComponent<Button>().interactable && items[3].GetComponent<Button>().interactable);
        Host.Tap(items[2].gameObject, "itemClicked");
        Host.Tap(items[3].gameObject, "itemClicked");
        Host.Wait(1);
        Assert.True(items[1].cerelacImage.activeSelf && items[2].breaditem1.activeSelf && items[2].breaditem2.activeSelf && items[3].eggitem.activeSelf);
        // The egg item shows its egg image but not its tomato image.
        Assert.False(items[3].tomatoitem.activeSelf);
        // The canvas closes between 1.9 and 2.1 seconds later, and the cooking trigger is active
        // again.
        Host.Wait(1.9f);
        Assert.True(canvas.activeSelf);
        Host.Wait(0.2f);
        Assert.False(canvas.activeSelf);
        Assert.True(items[3].cookingTrigger.activeSelf);
    }

    [Fact]
    public void Changing_clothes_sets_the_chosen_texture_after_the_fade()
    {
        var clothes = Place<changeclothes>();
        GameObject player = Player();
        // Walking the player into the placed changeclothes opens ClothChanging2d.
        Walk(player, clothes.gameObject);
        Assert.True(clothes.ClothChanging2d.activeSelf);
        Texture[] expected = { clothes.DadDressBlue, clothes.DadDress2Brown, clothes.DadDress3Red };
        for (int choice = 1; choice <= 3; choice++)
        {
            clothes.ClothChanging2d.SetActive(true);
            // Choices 1 and 2 pick the blue and brown dress, and 0 picks the red one. By 2.05
            // seconds the boy material's _MainTex is the chosen texture, and both the fade and the
            // chooser are closed.
            Host.Tap(clothes.gameObject, "ClothChangePressed", choice == 3 ? 0 : choice);
            Assert.True(clothes.FadeToBlack.activeSelf);
            Host.Wait(2.05f);
            Assert.Same(expected[choice - 1], clothes.boy_mat.GetTexture("_MainTex"));
            Assert.False(clothes.ClothChanging2d.activeSelf || clothes.FadeToBlack.activeSelf);
        }
        // Once the player has moved to z = -50, ClothChangingtrigger must be active again.
        player.transform.position = new Vector3(0, 0, -50);
        Host.Step();
        Assert.True(clothes.ClothChangingtrigger.activeSelf);
    }

    [Fact]
    public void A_conversation_steps_through_its_lines_and_hands_back_the_controls()
    {
        // The talk is given two lines, an Animator on its camera, a Text to show, and four UI
        // children under TPUI whose state is checked by index.
        var talk = Place<Conversation>(c =>
        {
            c.Convers_Text = new[] { "Hello", "Bye" };
            c.Camera.AddComponent<Animator>();
            c.Show_Text.AddComponent<Text>();
            for (int i = 0; i < 4; i++) Scenes.Obj("ui" + i, c.TPUI.transform, true, typeof(Image));
        });
        Animator camera = talk.Camera.GetComponent<Animator>();
        // Only the player starts the talk; a stranger's walk leaves the text hidden.
        Walk(Stranger(), talk.gameObject);
        Assert.False(talk.Show_Text.activeSelf);
        Walk(Player(), talk.gameObject);
        // Starting the talk shows the first line, hides TPUI child 0 and disables child 2's image.
        Assert.Equal("Hello", talk.Show_Text.GetComponent<Text>().text);
        Assert.False(talk.TPUI.transform.GetChild(0).gameObject.activeSelf || talk.TPUI.transform.GetChild(2).GetComponent<Image>().enabled);
        // Next_press sets the camera's positive flag and shows the next line. Pressing past the
        // last line clears the flag, restores TPUI, activates Nexttrigger and deactivates the
        // conversation object itself; each check follows one host step.
        Host.Tap(talk.gameObject, "Next_press");
        Host.Step();
        Assert.True(camera.GetBool("positive"));
        Assert.Equal("Bye", talk.Show_Text.GetComponent<Text>().text);
        Host.Tap(talk.gameObject, "Next_press");
        Host.Step();
        Assert.False(camera.GetBool("positive"));
        Assert.True(talk.TPUI.transform.GetChild(0).gameObject.activeSelf && talk.TPUI.transform.GetChild(3).GetComponent<Image>().enabled);
        Assert.True(talk.Nexttrigger.activeSelf);
        Assert.False(talk.gameObject.activeSelf);
    }

    /// <summary>
    /// Gives each quiz option a child Text label, which Options reads as child 0.
    /// </summary>
    static QuizScreenHandler Quiz()
    {
        return Place<QuizScreenHandler>(q =>
        {
            Scenes.Obj("label", q.Option1.transform, true, typeof(Text));
            Scenes.Obj("label", q.Option2.transform, true, typeof(Text));
        });
    }

    /// <summary>Checks the question's rules and returns the label of the right option, then the wrong one.</summary>
    static Text[] Options(QuizScreenHandler quiz)
    {
        // The equation must read as five space-separated tokens, "a op b = ?"; for example, "7 - 3
        // = ?" gives 4. The checks require 1 ≤ b ≤ a ≤ 19, so a subtraction never goes negative,
        // and any operator other than + or - is taken as multiplication.
        string[] parts = quiz.EquationText.text.Trim().Split(' ');
        int a = int.Parse(parts[0]), b = int.Parse(parts[2]);
        Assert.InRange(b, 1, a);
        Assert.InRange(a, 1, 19);
        Assert.Equal("= ?", parts[3] + " " + parts[4]);
        int answer = parts[1] == "+" ? a + b : parts[1] == "-" ? a - b : a * b;
        Text[] labels = { quiz.Option1.transform.GetChild(0).GetComponent<Text>(), quiz.Option2.transform.GetChild(0).GetComponent<Text>() };
        // Exactly one label must hold the answer. Ordering by the key "text differs" puts false
        // first, so the right label comes first.
        Assert.Single(labels, l => l.text == answer.ToString());
        return labels.OrderBy(l => l.text != answer.ToString()).ToArray();
    }

    [Fact]
    public void Six_right_answers_complete_the_quiz_and_two_wrong_ones_fail_it()
    {
        // Level 8 hosts the quiz. A first wrong answer must not fail it, and the wait lets its
        // alert clear before the right answers start.
        Gameplay_Script_Handler gp = StartLevel(8);
        QuizScreenHandler quiz = Quiz();
        Host.Step();
        Host.Tap(quiz.gameObject, "CheckAnswer", Options(quiz)[1]);
        Host.Wait(1.05f);
        for (int right = 1; right <= 5; right++)
        {
            Host.Tap(quiz.gameObject, "CheckAnswer", Options(quiz)[0]);
            Assert.True(quiz.AlertRight.activeSelf);
            Host.Wait(1.05f);
            Assert.False(quiz.AlertRight.activeSelf);
            Assert.Equal("RIGHT ANSWERS " + right + "/6", quiz.RightAnwerByUserText.text);
        }
        // The sixth right answer closes the quiz screen, and the level completes within 3.1
        // seconds.
        Host.Tap(quiz.gameObject, "CheckAnswer", Options(quiz)[0]);
        Assert.False(quiz.mQuizScreen.activeSelf);
        Host.Wait(3.1f);
        Assert.True(gp.level_complete.activeSelf);

        Host.Reset();
        gp = StartLevel(8);
        quiz = Quiz();
        Host.Step();
        // In a fresh level, the first wrong answer shows AlertWrong and counts 1/6. The second
        // wrong answer fails the level at once and closes the screen.
        Host.Tap(quiz.gameObject, "CheckAnswer", Options(quiz)[1]);
        Assert.True(quiz.AlertWrong.activeSelf);
        Host.Wait(1.05f);
        Assert.Equal("WRONG ANSWERS 1/6", quiz.WrongAnswerByUserText.text);
        Host.Tap(quiz.gameObject, "CheckAnswer", Options(quiz)[1]);
        Assert.True(gp.level_fail.activeSelf);
        Assert.False(quiz.mQuizScreen.activeSelf);
    }

    [Fact]
    public void Homework_counts_right_picks_and_completes_at_three()
    {
        Gameplay_Script_Handler gp = StartLevel(9);
        var homework = Place<HomeWorkHandler>(h =>
        {
            h.RightButtons = Enumerable.Range(0, 3).Select(i => Button("right" + i, null).GetComponent<Button>()).ToArray();
            h.WrongButtons = Enumerable.Range(0, 3).Select(i => Button("wrong" + i, null).GetComponent<Button>()).ToArray();
            h.RightTexture = new[] { new Sprite(), new Sprite(), new Sprite() };
            h.WrongTextures = new[] { new Sprite(), new Sprite(), new Sprite() };
        });
        homework.mStudyCanvas.SetActive(true);
        // CompareAnswer indices 0 to 2 select the right buttons and 3 to 5 the wrong ones, so
        // index 4 marks wrong button 1. A right pick shows its right sprite and disables both
        // buttons of its pair.
        Host.Tap(homework.gameObject, "CompareAnswer", 0);
        Assert.Same(homework.RightTexture[0], homework.RightButtons[0].GetComponent<Image>().overrideSprite);
        Assert.False(homework.WrongButtons[0].interactable || homework.RightButtons[0].interactable);
        Host.Tap(homework.gameObject, "CompareAnswer", 4);
        Assert.Same(homework.WrongTextures[1], homework.WrongButtons[1].GetComponent<Image>().overrideSprite);
        // options_count counts right picks only: after one right and one wrong pick it is 1.
        Assert.Equal(1, gp.options_count);
        Host.Tap(homework.gameObject, "CompareAnswer", 1);
        // Complete_Pressed does nothing until three right picks have shown Ok_Button. After that
        // it closes the study canvas, and the level completes within 2.1 seconds.
        Host.Tap(homework.gameObject, "Complete_Pressed");
        Assert.True(homework.mStudyCanvas.activeSelf);
        Assert.False(homework.Ok_Button.activeSelf);
        Host.Tap(homework.gameObject, "CompareAnswer", 2);
        Assert.True(homework.Ok_Button.activeSelf);
        Host.Tap(homework.gameObject, "Complete_Pressed");
        Assert.False(homework.mStudyCanvas.activeSelf);
        Host.Wait(2.1f);
        Assert.True(gp.level_complete.activeSelf);
    }

    [Fact]
    public void Piano_keys_play_a_short_blip()
    {
        var piano = Place<piano>();
        // Both key handlers play the AudioSource of the key they are passed and stop it within
        // 0.06 seconds.
        foreach (string press in new[] { "blackkeyspressed", "Whitekeyspressed" })
        {
            GameObject key = Scenes.Obj("key", null, true, typeof(AudioSource));
            Host.Tap(piano.gameObject, press, key);
            Assert.True(key.GetComponent<AudioSource>().isPlaying);
            Host.Wait(0.06f);
            Assert.False(key.GetComponent<AudioSource>().isPlaying);
        }
    }

    [Fact]
    public void The_tutorial_blinks_each_control_then_hides_and_starts_over_when_enabled()
    {
        // The tutorial is given four camera controls, one button control and its text arrays; the
        // checks below follow the text it shows over time.
        var tutorial = Place<TutorialScript>(t =>
        {
            t.CameraController = Enumerable.Range(0, 4).Select(i => Scenes.Obj("camera" + i, null, false)).ToArray();
            t.ButtonController = new[] { Scenes.Obj("button", null, false) };
            t.ControllerText.AddComponent<Text>();
            t.MainTexts = new[] { "main0", "main1" };
            t.CameraScrenTexts = new[] { "cam0", "cam1", "cam2", "cam3" };
            t.ButtonTexts = new[] { "button0", "button1" };
            t.MiscelleneousText = new[] { "misc" };
        });
        Text text = tutorial.ControllerText.GetComponent<Text>();
        Assert.Equal("main0", text.text);
        Assert.True(tutorial.ControllerText.activeSelf);
        // Expected timeline: main0 at once, cam0 by 0.55 s, cam1 by 4.15 s, button0 by 15.7 s and
        // misc by 21.7 s, with the object hidden between 21.7 and 24.7 s.
        Host.Wait(0.55f);
        Assert.Equal("cam0", text.text);
        Assert.True(tutorial.CameraController[0].activeSelf);
        Host.Wait(3.6f);
        Assert.Equal("cam1", text.text);
        Host.Wait(11.55f);
        Assert.Equal("button0", text.text);
        Assert.True(tutorial.ButtonController[0].activeSelf);
        Host.Wait(6);
        Assert.Equal("misc", text.text);
        Assert.True(tutorial.gameObject.activeSelf);
        Host.Wait(3);
        Assert.False(tutorial.gameObject.activeSelf);
        // Re-enabling the object restarts the sequence from the first main text.
        tutorial.gameObject.SetActive(true);
        Assert.Equal("main0", text.text);
    }

    [Fact]
    public void The_fighter_mother_sets_up_her_mode_transforms_and_counts_targets()
    {
        Gameplay_Script_Handler gp = AtLevel(1);
        // Places a LevelHandler with TotalTargets 3 and the player at (5, 0, 5). It also builds a
        // rig whose children by index are body 0, steps 1 (holding step0 and step1), fighterSpot 2
        // and the reparented SimpleMom 3; the transformation is checked through these indices.
        LevelHandler Level(bool shooting, bool person, bool vehicle)
        {
            return Place<LevelHandler>(l =>
            {
                (l.shootingLevel, l.personLevel, l.vehicleLevel, l.TotalTargets) = (shooting, person, vehicle, 3);
                l.Player.position = new Vector3(5, 0, 5);
                GameObject rig = Scenes.Obj("rig", null, false);
                Scenes.Obj("body", rig.transform);
                GameObject steps = Scenes.Obj("steps", rig.transform);
                Scenes.Obj("step0", steps.transform, false);
                Scenes.Obj("step1", steps.transform, false);
                Scenes.Obj("fighterSpot", rig.transform, false);
                l.SimpleMom.transform.parent = rig.transform;
                Scenes.Obj("car", l.policeVehicle.transform);
                GameObject panel = Scenes.Obj("panel", l.MomControls.transform);
                for (int i = 0; i < 4; i++) Scenes.Obj("button" + i, panel.transform, false);
            });
        }
        // Shooting mode turns on the first-person controls, puts the first-person player at the
        // player's position and starts RemainingTargets at TotalTargets. EnemyKilled then lowers
        // it from 3 to 2.
        LevelHandler shooter = Level(true, true, false);
        Assert.True(shooter.FPSControls.activeSelf && shooter.FPSPlayer.activeSelf);
        Assert.False(shooter.MomControls.activeSelf);
        Assert.Equal(new Vector3(5, 0, 5), shooter.FPSPlayer.transform.position);
        Assert.Equal(3, shooter.RemainingTargets);
        shooter.EnemyKilled();
        Assert.Equal(2, shooter.RemainingTargets);

        // Vehicle-only mode places the police car's first child at the player's position.
        // SwitchEngine reactivates the vehicle after it has been switched off.
        LevelHandler driver = Level(false, false, true);
        Assert.True(driver.policeVehicle.activeSelf && driver.vehicleControls.activeSelf);
        Assert.Equal(new Vector3(5, 0, 5), driver.policeVehicle.transform.GetChild(0).position);
        driver.policeVehicle.SetActive(false);
        driver.SwitchEngine();
        Assert.True(driver.policeVehicle.activeSelf);

        // Person plus vehicle without shooting gives the mom rig and its controls, keeps the
        // vehicle off and places SimpleMom at the player.
        LevelHandler mom = Level(false, true, true);
        Transform rig = mom.SimpleMom.transform.parent;
        Assert.True(rig.gameObject.activeSelf && mom.MomControls.activeSelf);
        Assert.False(mom.vehicleControls.activeSelf || mom.policeVehicle.activeSelf);
        Assert.Equal(new Vector3(5, 0, 5), mom.SimpleMom.transform.position);
        gp.gp_1.SetActive(true);
        // StartTransform hides gp_1 and shows fighterSpot at once, and SimpleMom is destroyed by
        // the next step. Step0 and step1 show one second apart. By 1.9 seconds later, FighterMom
        // is the rig's last child at the player position raised 0.3 in y, gp_1 is active again and
        // panel button 3 shows.
        Host.Tap(mom.gameObject, "StartTransform");
        Assert.False(gp.gp_1.activeSelf);
        Assert.True(rig.GetChild(2).gameObject.activeSelf);
        Host.Step();
        Assert.True(mom.SimpleMom == null);
        Host.Wait(1);
        Assert.True(rig.GetChild(1).GetChild(0).gameObject.activeSelf);
        Host.Wait(1);
        Assert.True(rig.GetChild(1).GetChild(1).gameObject.activeSelf);
        Host.Wait(1.9f);
        Assert.Equal(mom.FighterMom.name, rig.GetChild(rig.childCount - 1).name);
        Assert.Equal(new Vector3(5, 0.3f, 5), rig.GetChild(rig.childCount - 1).position);
        Assert.True(gp.gp_1.activeSelf);
        Assert.True(mom.MomControls.transform.GetChild(0).GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void The_terrain_mix_under_a_position_and_its_heaviest_layer()
    {
        // With no terrain in the scene, the mix is null and the main texture falls back to 0.
        Assert.Null(TerrainSurface.GetTextureMix(Vector3.zero));
        Assert.Equal(0, TerrainSurface.GetMainTexture(Vector3.zero));
        // Sets up a 100 by 100 terrain at x = -100 with a 4 by 4 alphamap of three layers, in
        // which only cell [1, 2] holds weights.
        var data = new TerrainData { size = new Vector3(100, 10, 100) };
        var map = new float[4, 4, 3];
        (map[1, 2, 0], map[1, 2, 1], map[1, 2, 2]) = (0.2f, 0.1f, 0.7f);
        data.SetAlphamaps(0, 0, map);
        GameObject ground = Scenes.Obj("terrain", null, true, typeof(Terrain));
        ground.GetComponent<Terrain>().terrainData = data;
        ground.transform.position = new Vector3(-100, 0, 0);
        // (-40, 0, 30) lies 60 units along x and 30 along z from the terrain corner, which is 0.6
        // and 0.3 of its size. It is expected to read cell [1, 2], because Unity indexes alphamaps
        // z first; that cell's heaviest layer is layer 2, at 0.7.
        Vector3 cell = new Vector3(-40, 0, 30);
        Assert.Equal(new[] { 0.2f, 0.1f, 0.7f }, TerrainSurface.GetTextureMix(cell));
        Assert.Equal(2, TerrainSurface.GetMainTexture(cell));
        // (-90, 0, 90) reads a cell whose weights are all zero, and the main texture is then 0.
        Assert.Equal(0, TerrainSurface.GetMainTexture(Vector3.zero + new Vector3(-90, 0, 90)));
    }
}
