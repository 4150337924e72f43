/*
 * Builds the game's scenes and hands Host one builder per scene index. Obj is the one place
 * objects are made. Row, Dialog and Person give children a fixed order and names. Fill then gives
 * every inspector field still empty an object of its own. Each builder first sets by hand the
 * fields whose contents matter, because Fill skips any field that already has a value. After Fill,
 * it hides some objects or sets start values that Fill's blank components lack.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code as the Unity editor would hold them: 0 the splash,
/// 1 "Main_Menu", 2 "Levels". Each scene object is named after the field that holds it; texts and
/// pictures are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The splash scene is a single object that carries SplashVideo.
        Host.AddScene(0, "Splash", () => Obj("SplashVideo").AddComponent<SplashVideo>());
        Host.AddScene(1, "Main_Menu", BuildMenu);
        Host.AddScene(2, "Levels", BuildLevels);
    }

    /// <summary>
    /// The parent is set before the object is activated, and the parent's position is copied, so a
    /// new child starts at its parent's world point. Components are added afterwards, in the order
    /// given.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        if (parent != null) g.transform.position = parent.position;
        g.SetActive(active);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>An object whose child 1 holds, as its child 0, the Text that a dialog types into.</summary>
    static GameObject Dialog(string name, Transform parent)
    {
        // Title is made first so that body lands at child index 1, with its Text object as body's
        // child 0.
        GameObject dialog = Obj(name, parent, false);
        Obj("title", dialog.transform);
        Obj("text", Obj("body", dialog.transform).transform, true, typeof(Text));
        return dialog;
    }

    static GameObject[] Row(string name, int count, Transform parent, bool active = true, params Type[] components)
    {
        // The index counts from 0 and is appended to the name, so Row("level", 10, …) makes level0
        // to level9, each with its own copy of every listed component.
        return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active, components)).ToArray();
    }

    /// <summary>
    /// What the inspector holds: every public or serialized field of the script that is still empty
    /// gets an object named after it, under the script's object (with the field's component), or a
    /// blank asset.
    /// </summary>
    public static void Fill(Component script, bool active)
    {
        // DeclaredOnly limits the scan to fields of the script's own class, so inherited fields
        // are never filled.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            // Value-type fields such as int or bool box to a non-null value, so they are skipped
            // here too. Private fields count only with [SerializeField].
            if (f.GetValue(script) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
            Type t = f.FieldType;
            object value = null;
            // GameObject and Transform fields get a bare child named after the field. A component
            // field gets a child carrying that component, and the field holds the component rather
            // than the object.
            if (t == typeof(GameObject)) value = Obj(f.Name, script.transform, active);
            else if (t == typeof(Transform)) value = Obj(f.Name, script.transform, active).transform;
            else if (typeof(Component).IsAssignableFrom(t)) value = Obj(f.Name, script.transform, active, t).GetComponent(t);
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) value = Activator.CreateInstance(t);
            // Only assets are renamed, because objects already carry the field's name from Obj.
            if (value is UnityEngine.Object o && !(o is Component) && !(o is GameObject)) o.name = f.Name;
            if (value != null) f.SetValue(script, value);
        }
    }

    public static void BuildMenu()
    {
        var sound = Obj("SoundManager_Script", null, true, typeof(AudioListener)).AddComponent<SoundManager_Script>();
        // AudioSource0 to AudioSource3 are extra children that no field names, so Fill does not
        // create them.
        Row("AudioSource", 4, sound.transform, true, typeof(AudioSource));
        Fill(sound, true);

        var iap = Obj("PELDERIXInAppPurchases").AddComponent<PELDERIXInAppPurchases>();
        // Seven store items in this order, with only their IDs set.
        iap.SKUS = new[] { "remove_ads", "unlock_levels", "coins_pack1", "coins_pack2", "coins_pack3", "unlock_cars", "unlock_everything" }
            .Select(id => new PELDERIXInAppPurchases.SKU { ID = id }).ToArray();

        var menu = Obj("Menus_Script_Handler").AddComponent<Menus_Script_Handler>();
        menu.pelderixStore = true;
        menu.privacyButton = Obj("privacyButton", menu.transform, true, typeof(Image));
        // privacyLinks and privacyImages are parallel arrays of five. Sprite i is named after link
        // i, so a shown sprite identifies its link.
        menu.privacyLinks = new[] { "vital", "pelderix", "titan", "whiplash", "bravaren" }.Select(s => "https://" + s + ".example/privacy").ToArray();
        menu.privacyImages = menu.privacyLinks.Select(l => new Sprite { name = l }).ToArray();
        menu.aboutUsDialoug_InteractiveButtons = Row("socialButton", 3, menu.transform);
        menu.levelParent = Obj("levelParent", menu.transform);
        // The ten level buttons, level0 to level9, start with interactable off, and each has a
        // lock child.
        foreach (GameObject level in Row("level", 10, menu.levelParent.transform, true, typeof(Button)))
        {
            level.GetComponent<Button>().interactable = false;
            Obj("lock", level.transform);
        }
        menu.fb_Link = "https://facebook.example/game";
        menu.youTube_Link = "https://youtube.example/game";
        menu.twitterLink = "https://twitter.example/game";
        menu.gPlus_Link = "https://plus.example/game";
        Fill(menu, true);
        // These five fields are created by Fill, which makes everything active, so they are hidden
        // here afterwards. If any of them were not created, this loop would throw on null.
        foreach (GameObject hidden in new[] { menu.loadingScreenObject, menu.level_selection, menu.aboutUs_Dialoug, menu.settings_Dialoug, menu.Menu_btn })
            hidden.SetActive(false);

        var store = Obj("MyStoreHandler").AddComponent<MyStoreHandler>();
        store.pelderixInApp = iap;
        // Ten rewards, as many as the level buttons, and five product costs.
        store.totalRewardsPerLevel = new[] { 100, 150, 200, 250, 300, 350, 400, 450, 500, 600 };
        store.costOfProduct = new[] { 0, 500, 1000, 1500, 2000 };
        store.videoReward = 50;
        // The field is private, so it is set through reflection. If no field has that name,
        // GetField returns null and this line throws.
        typeof(MyStoreHandler).GetField("inMyStoreRewardedAds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, true);
        store.firstPack = 500;
        store.secondPack = 1200;
        store.thirdPack = 3000;
        Fill(store, true);

        var cars = Obj("VehicleSelection_Handler").AddComponent<VehicleSelection_Handler>();
        // Every per-vehicle array has three entries: camera z positions, stats panels, colour
        // pickers and engine sounds. Only the sound objects start active.
        cars.cameraLookAt_ZAxis = new[] { 0f, 10f, 20f };
        cars.showStats = true;
        cars.vehicleStats = Row("vehicleStats", 3, cars.transform, false);
        cars.colorPicker = Row("colorPicker", 3, cars.transform, false);
        cars.vehicleRev = Row("vehicleRev", 3, cars.transform, true, typeof(AudioSource));
        cars.carLocked = Obj("carLocked", cars.transform, false);
        // carLocked starts hidden and holds a price Text as its child 0.
        Obj("price", cars.carLocked.transform, true, typeof(Text));
        Fill(cars, true);
    }

    static GameObject Person(string name, Transform parent)
    {
        // Each person starts inactive and is tagged Player. Program's walk command moves the first
        // active Player-tagged object, so whichever person or car is active at the time is the one
        // that walks.
        GameObject person = Obj(name, parent, false, typeof(BoxCollider), typeof(Rigidbody), typeof(Invector.CharacterController.vThirdPersonController));
        person.tag = "Player";
        Row("part", 8, person.transform);
        return person;
    }

    public static void BuildLevels()
    {
        var gp = Obj("Gameplay_Script_Handler").AddComponent<Gameplay_Script_Handler>();
        Transform root = gp.transform;
        // The timer shares the handler's object and starts disabled, holding 300 with mm_ss set.
        var timer = gp.gameObject.AddComponent<TimeScript>();
        timer.enabled = false;
        timer.TimerVal = 300;
        timer.mm_ss = true;
        timer.TimerText = Obj("TimerText", root, true, typeof(Text)).GetComponent<Text>();

        // Ten day objectives, 39 secondary tasks and five story texts. The ten objectives match
        // the ten level objects built below.
        gp.objectiveText = Enumerable.Range(1, 10).Select(n => "Objective of day " + n).ToArray();
        gp.secObjective = Enumerable.Range(0, 39).Select(n => "Task " + n).ToArray();
        gp.TutorialText = Enumerable.Range(0, 5).Select(n => "Story " + n).ToArray();
        gp.totalLevels_Parent = Obj("totalLevels_Parent", root);
        // level0 is an empty, inactive object, so level n sits at child index n of
        // totalLevels_Parent.
        Obj("level0", gp.totalLevels_Parent.transform, false);
        // One finish dialog is made before the loop and shared by all ten LevelCompletehandlers.
        GameObject finish = Dialog("LevelFinishDialog", root);
        for (int n = 1; n <= 10; n++)
        {
            GameObject level = Obj("level" + n, gp.totalLevels_Parent.transform, false);
            // Levels are 100 units apart on x. Level 3 sits at (300, 0, 0), its car spawn at (305,
            // 0, 0), its player spawn at the level's own point, and its finish zone at (300, 0,
            // 30).
            level.transform.position = new Vector3(100 * n, 0, 0);
            Obj("carSpawn", level.transform).transform.position = new Vector3(100 * n + 5, 0, 0);
            Obj("playerSpawn", level.transform);
            level.AddComponent<levelObjectives>().ObjectiveText = Enumerable.Range(1, 3).Select(i => "Day " + n + " task " + i).ToArray();
            // Only level 1's finish zone starts active. Each zone is a trigger BoxCollider with a
            // renderer and an inactive effect child.
            GameObject zone = Obj("LevelCompletehandler", level.transform, n == 1, typeof(BoxCollider), typeof(MeshRenderer));
            zone.transform.position = new Vector3(100 * n, 0, 30);
            zone.GetComponent<BoxCollider>().isTrigger = true;
            Obj("effect", zone.transform, false);
            var complete = zone.AddComponent<LevelCompletehandler>();
            complete.LevelFinishDialog = finish;
            complete.msg = "Well done";
            // Filling with active false makes every object Fill adds for the handler start hidden.
            Fill(complete, false);
        }

        gp.objective_dailoug = Dialog("objective_dailoug", root);
        gp.IntroductionDialog = Dialog("IntroductionDialog", root);
        gp.small_dailoug = Obj("small_dailoug", root, false);
        Obj("text", gp.small_dailoug.transform, true, typeof(Text));
        gp.secObjective_dailoug = Obj("secObjective_dailoug", root, false);
        Obj("text", gp.secObjective_dailoug.transform, true, typeof(Text));
        gp.Small_boxes = Obj("Small_boxes", root);
        // Eight boxes and seven tasks, all inactive. Each task has a tick Image and a text.
        Row("box", 8, gp.Small_boxes.transform, false);
        gp.ObjectiveTasks = Obj("ObjectiveTasks", root);
        foreach (GameObject task in Row("task", 7, gp.ObjectiveTasks.transform, false))
        {
            Obj("tick", task.transform, true, typeof(Image));
            Obj("text", task.transform, true, typeof(Text));
        }
        gp.tutorial = Obj("tutorial", root);
        Row("step", 5, gp.tutorial.transform);
        gp.charactersImages = Obj("charactersImages", root);
        Row("character", 4, gp.charactersImages.transform);
        // Five inactive cutscenes. Only Gp_Cutscenes[1] gets two inactive parts.
        gp.Gp_Cutscenes = Row("Gp_Cutscenes", 5, root, false);
        Row("part", 2, gp.Gp_Cutscenes[1].transform, false);
        gp.gp_4 = Obj("gp_4", root, false, typeof(Animator));
        gp.fadeToBlack = Obj("fadeToBlack", root, false, typeof(Animator));
        gp.thirdPersonControl = Obj("thirdPersonControl", root, false);
        Obj("view", gp.thirdPersonControl.transform);
        GameObject sticks = Obj("sticks", gp.thirdPersonControl.transform);
        Row("stick", 2, sticks.transform);
        // The joystick component sits under sticks beside stick0 and stick1.
        Obj("InvectorJoystick", sticks.transform, true, typeof(InvectorJoystick));
        gp.thirdPersonPlayer_Man = Person("thirdPersonPlayer_Man", root);
        gp.thirdPersonPlayer_Casual_lady = Person("thirdPersonPlayer_Casual_lady", root);
        gp.thirdPersonPlayer_Bride = Person("thirdPersonPlayer_Bride", root);
        // The car has no parent, so it sits outside the handler's tree. It is tagged Player like
        // the people, but it starts inactive.
        gp.playerCar = Obj("playerCar", null, false, typeof(BoxCollider), typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(controlHub));
        gp.playerCar.tag = "Player";
        gp.hub = gp.playerCar.GetComponent<controlHub>();
        // The entry trigger is a child of the car, moved to world point (-3, 0, 0).
        gp.playerCarEnter = Obj("playerCarEnter", gp.playerCar.transform, false, typeof(BoxCollider));
        gp.playerCarEnter.transform.position = new Vector3(-3, 0, 0);
        gp.playerCarEnter.GetComponent<BoxCollider>().isTrigger = true;
        gp.playerCarEnter.AddComponent<PlayerEntering_Car>().enableCarControls = true;
        gp.Horn = Obj("Horn", root, true, typeof(AudioSource));
        gp.sprayWater = Obj("sprayWater", root, false, typeof(AudioSource));
        gp.vaccumbutton = Obj("vaccumbutton", root, false, typeof(AudioSource));
        gp.Guitar_button = Obj("Guitar_button", root, false, typeof(AudioSource));
        // Three doors at x -100, -200 and -300, clear of the levels on the positive side, with
        // their Animators switched off.
        gp.Door = Row("Door", 3, root, true, typeof(Animator), typeof(BoxCollider));
        for (int i = 0; i < gp.Door.Length; i++)
        {
            gp.Door[i].transform.position = new Vector3(-100 * (i + 1), 0, 0);
            gp.Door[i].GetComponent<Animator>().enabled = false;
        }
        gp.stunts = new Gameplay_Script_Handler.Stunts
        {
            Flip360 = Obj("Flip360", root), Flip180 = Obj("Flip180", root), BunnyHop = Obj("BunnyHop", root)
        };
        // The three writes after this call rely on Fill having created taskslider, fireSlider and
        // imageFiller as components. Both sliders start full and the fill image starts empty.
        Fill(gp, false);
        gp.taskslider.value = 1;
        gp.fireSlider.value = 1;
        gp.imageFiller.fillAmount = 0;
    }
}
