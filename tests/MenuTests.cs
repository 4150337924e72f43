/*
 * Drives the Main_Menu scene through the shared test host by tapping handler methods by name,
 * pressing keys and advancing game time. It then checks scene objects, PlayerPrefs, global audio
 * and quality settings, and the lines the host records as said. Each test starts the menu through
 * StartMenu and works from the handler it returns, or from the static msh and myStoreInstance
 * references. After a scene reload the tests read msh again instead of keeping the earlier menu
 * reference. PlayerPrefs values written before StartMenu decide what the menu shows, and each
 * delayed event is bracketed between two waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, store and vehicle selection, through the example's Main_Menu scene.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void Start_leads_to_the_menu_with_its_loading_screen_music_and_volumes()
    {
        // StartMenu returns the scene's Menus_Script_Handler. The loading screen must still be up
        // at 8.8 seconds and gone by 9.1, so the two waits below bracket the switch to the menu
        // buttons.
        Menus_Script_Handler menu = StartMenu();
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Host.Wait(8.8f);
        Assert.True(menu.loadingScreenObject.activeSelf);
        Assert.False(menu.Menu_btn.activeSelf);
        Host.Wait(0.3f);
        Assert.False(menu.loadingScreenObject.activeSelf);
        Assert.True(menu.Menu_btn.activeSelf);
        // The music is found by child index on the sound manager singleton, so it must stay the
        // first child of that object.
        AudioSource music = SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Same(SoundManager_Script._instance.mmSound, music.clip);
        // Nothing in this test sets a volume, so both sliders are expected at 1.
        Assert.Equal(1, menu.volumeSilder_ref.value);
        Assert.Equal(1, menu.musicSilder_ref.value);
    }

    [Fact]
    public void Level_selection_opens_unlocked_levels_and_loads_only_those()
    {
        PlayerPrefs.SetInt("unlockLevel", 3);
        // levelAd is static, so it keeps its value between tests and is set here before the menu
        // starts.
        Menus_Script_Handler.levelAd = 0;
        Menus_Script_Handler menu = StartMenu();
        Host.Tap("Menus_Script_Handler", "playButton");
        Assert.True(menu.level_selection.activeSelf);
        Assert.False(menu.main_menu_screen.activeSelf);
        // With unlockLevel 3, level buttons 0 to 2 are interactable and buttons 3 to 9 show their
        // lock overlay, which is child 0 of each button.
        for (int i = 0; i < 10; i++)
        {
            Transform level = menu.levelParent.transform.GetChild(i);
            Assert.Equal(i >= 3, level.GetChild(0).gameObject.activeSelf);
            Assert.Equal(i < 3, level.GetComponent<Button>().interactable);
        }
        // Escape backs out one layer at a time. From level selection it returns to the main menu
        // without the exit ad, and only a second Escape on the main menu emits it.
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.True(menu.main_menu_screen.activeSelf);
        Assert.False(menu.level_selection.activeSelf);
        Assert.Equal(0, SaidCount("ad: exit"));
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal(1, SaidCount("ad: exit"));

        Host.Tap("Menus_Script_Handler", "playButton");
        // Level index 4 is locked under unlockLevel 3, so tapping it must show no loading screen
        // and change no scene, even after 10 seconds.
        Host.Tap("Menus_Script_Handler", "PlayLevel", 4);
        Host.Wait(10);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.False(menu.loadingScreenObject.activeSelf);
        // An unlocked level stores its index as Selected_level, requests one interstitial and
        // shows the loading screen. The Levels scene follows between 8.9 and 9.1 seconds later.
        Host.Tap("Menus_Script_Handler", "PlayLevel", 2);
        Assert.True(menu.loadingScreenObject.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_level"));
        Assert.Equal(1, SaidCount("ad: interstitial LevelSelect"));
        Host.Wait(8.9f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Host.Wait(0.2f);
        Assert.Equal("Levels", SceneManager.GetActiveScene().name);

        // An unlockLevel larger than the ten buttons must still open every one of them. The scene
        // is reloaded so the menu reads the new value.
        PlayerPrefs.SetInt("unlockLevel", 11);
        SceneManager.LoadScene("Main_Menu");
        Host.Step(3);
        Host.Tap("Menus_Script_Handler", "playButton");
        Assert.All(Enumerable.Range(0, 10), i => Assert.True(Menus_Script_Handler.msh.levelParent.transform.GetChild(i).GetComponent<Button>().interactable));
    }

    [Fact]
    public void Settings_dialogs_and_links()
    {
        Menus_Script_Handler menu = StartMenu();
        // Quality choices 1, 2 and 3 are expected to set Unity quality levels 0, 1 and 3. Index 0
        // of each array is padding, so the arrays can be indexed by the choice directly.
        int[] quality = { 0, 1, 3, 5 };
        Image[] buttons = { null, menu.lowButton, menu.mediumButton, menu.highButton };
        Sprite[] on = { null, menu.lowButton_ON, menu.mediumButton_ON, menu.highButton_ON };
        Sprite[] off = { null, menu.lowButton_OFF, menu.mediumButton_OFF, menu.highButton_OFF };
        for (int choice = 1; choice <= 3; choice++)
        {
            Host.Tap("Menus_Script_Handler", "changeQuality_Settings", choice);
            Assert.Equal(quality[choice], QualitySettings.GetQualityLevel());
            // Only the chosen button shows its ON sprite; the other two show OFF.
            for (int b = 1; b <= 3; b++) Assert.Same(b == choice ? on[b] : off[b], buttons[b].sprite);
        }
        // Choice 4 has no button of its own: it sets quality level 5 and lights the high button.
        Host.Tap("Menus_Script_Handler", "changeQuality_Settings", 4);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Same(menu.highButton_ON, menu.highButton.sprite);

        Host.Tap("Menus_Script_Handler", "settingsDialoug", true);
        Assert.True(menu.settings_Dialoug.activeSelf);
        Host.Tap("Menus_Script_Handler", "settingsDialoug", false);
        Assert.False(menu.settings_Dialoug.activeSelf);
        Host.Tap("Menus_Script_Handler", "aboutUsDialoug", true);
        Assert.True(menu.aboutUs_Dialoug.activeSelf);
        Host.Tap("Menus_Script_Handler", "aboutUsDialoug", false);
        Assert.False(menu.aboutUs_Dialoug.activeSelf);

        // Each link handler must open exactly one address, in tap order. The assertion strips the
        // 13-character "device: open " prefix from the said log and compares the whole sequence.
        foreach (string link in new[] { "privacyButton_Click", "visitFacebook", "visitYoutube", "visitTwitter", "rateUSButton", "moreAppsButton" })
            Host.Tap("Menus_Script_Handler", link);
        Assert.Equal(new[] { "https://pelderix.example/privacy", menu.fb_Link, menu.youTube_Link, menu.twitterLink,
            ConsoliAds.Instance.RateUsURL(), ConsoliAds.Instance.MoreFunURL() },
            Host.Said.Where(s => s.StartsWith("device: open ")).Select(s => s.Substring(13)));
        // With the default store, the privacy button shows privacyImages[1] and every interactive
        // about-us button stays visible.
        Assert.Same(menu.privacyImages[1], menu.privacyButton.GetComponent<Image>().sprite);
        Assert.All(menu.aboutUsDialoug_InteractiveButtons, b => Assert.True(b.activeSelf));

        // Reset clears the host. The menu scene is then registered again with vitalStore switched
        // on while the scene is built, before it is loaded.
        Host.Reset();
        Scenes.Register();
        Host.AddScene(1, "Main_Menu", () =>
        {
            Scenes.BuildMenu();
            Find<Menus_Script_Handler>("Menus_Script_Handler").vitalStore = true;
        });
        Host.Load(1);
        menu = Menus_Script_Handler.msh;
        // With vitalStore on, the privacy link, the privacy image (index 0) and the about-us
        // buttons all switch: the buttons are hidden.
        Assert.Equal("https://vital.example/privacy", menu.currentPrivacyLink);
        Assert.Same(menu.privacyImages[0], menu.privacyButton.GetComponent<Image>().sprite);
        Assert.All(menu.aboutUsDialoug_InteractiveButtons, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void Volumes_are_set_saved_and_restored_with_one_sound_manager()
    {
        Menus_Script_Handler menu = StartMenu();
        // Slider values reach audio only through the tapped SoundManager_Script handlers. The
        // master slider sets AudioListener.volume and the music slider sets the music source's
        // volume.
        menu.volumeSilder_ref.value = 0.4f;
        Host.Tap("SoundManager_Script", "changeVolume");
        menu.musicSilder_ref.value = 0.3f;
        Host.Tap("SoundManager_Script", "changeMusic_Vol");
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.3f, SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>().volume);

        // Reloading Main_Menu must leave exactly one sound manager object. The reloaded sliders
        // and both volumes must show 0.4 and 0.3 again.
        SceneManager.LoadScene("Main_Menu");
        Host.Step(3);
        menu = Menus_Script_Handler.msh;
        Assert.Single(Host.Objects, g => g.GetComponent<SoundManager_Script>() != null);
        Assert.Equal(0.4f, menu.volumeSilder_ref.value);
        Assert.Equal(0.3f, menu.musicSilder_ref.value);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.3f, SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void A_rewarded_video_unlocks_a_level_and_pays_the_store_reward()
    {
        Menus_Script_Handler menu = StartMenu();
        Host.Tap("Menus_Script_Handler", "playButton");
        // With no unlockLevel set, one rewarded video from the menu raises it to 2, opens level 2
        // (child 1) and pays 50 coins.
        Host.Tap("Menus_Script_Handler", "showRewardedAd");
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Transform second = menu.levelParent.transform.GetChild(1);
        Assert.False(second.GetChild(0).gameObject.activeSelf);
        Assert.True(second.GetComponent<Button>().interactable);
        Assert.Equal(50, MyStoreHandler.myStoreInstance.getTotalCoins());

        // At unlockLevel 9, a further rewarded video must leave nothing to unlock, so the
        // unlock-all and rewarded-ad buttons both hide.
        PlayerPrefs.SetInt("unlockLevel", 9);
        Host.Tap("Menus_Script_Handler", "showRewardedAd");
        Assert.False(menu.unlockAllButton.activeSelf);
        Assert.False(menu.rewardedAdsButton.activeSelf);

        // The store's own rewarded video ends with unlockLevel 11 and 150 coins in total.
        Host.Tap("MyStoreHandler", "showRewardedAd");
        Assert.Equal(11, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(150, MyStoreHandler.myStoreInstance.getTotalCoins());
    }

    [Fact]
    public void Purchases_give_nothing_unpaid_and_their_items_when_paid()
    {
        Menus_Script_Handler menu = StartMenu();
        MyStoreHandler store = MyStoreHandler.myStoreInstance;
        // While answersPaid is false, every purchase path must grant nothing: no unlockLevel or
        // RemoveAds key is written, the remove-ads button stays, and pack 6 leaves inAppSheet
        // closed. Restore still issues one billing call.
        Host.Tap("Menus_Script_Handler", "unlockAllButtonPressed");
        Host.Tap("Menus_Script_Handler", "RemoveAdsButtonPressed");
        Host.Tap("Menus_Script_Handler", "RestoreButtonClick");
        Host.Tap("MyStoreHandler", "buyInApp", 6);
        Assert.False(PlayerPrefs.HasKey("unlockLevel"));
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        Assert.True(menu.RemoveAdsButton.activeSelf);
        Assert.False(store.inAppSheet.activeSelf);
        Assert.Equal(1, SaidCount("billing: restore"));

        // answersPaid is static, so it stays set for the rest of the test before the same buttons
        // are tapped again.
        PELDERIXInAppPurchases.answersPaid = true;
        Host.Tap("Menus_Script_Handler", "unlockAllButtonPressed");
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Assert.All(Enumerable.Range(0, 10), i => Assert.False(menu.levelParent.transform.GetChild(i).GetChild(0).gameObject.activeSelf));
        Assert.False(menu.unlockAllButton.activeSelf);
        Assert.False(menu.rewardedAdsButton.activeSelf);
        Host.Tap("Menus_Script_Handler", "RemoveAdsButtonPressed");
        Assert.False(menu.RemoveAdsButton.activeSelf);
        // Packs 2 to 5 together are expected to add 4700 coins and to mark Car0 to Car4 as owned.
        for (int pack = 2; pack <= 5; pack++) Host.Tap("MyStoreHandler", "buyInApp", pack);
        Assert.Equal(500 + 1200 + 3000, store.getTotalCoins());
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(1, PlayerPrefs.GetInt("Car" + i)));

        // After the reload, the remove-ads purchase must persist, while the lowered unlockLevel
        // relocks level 10 (child 9). Pack 6 then unlocks every level again and hides the store's
        // unlock-all button.
        PlayerPrefs.SetInt("unlockLevel", 1);
        SceneManager.LoadScene("Main_Menu");
        Host.Step(3);
        menu = Menus_Script_Handler.msh;
        Assert.False(menu.RemoveAdsButton.activeSelf);
        Assert.True(menu.levelParent.transform.GetChild(9).GetChild(0).gameObject.activeSelf);
        Host.Tap("MyStoreHandler", "buyInApp", 6);
        Assert.False(menu.levelParent.transform.GetChild(9).GetChild(0).gameObject.activeSelf);
        Assert.False(store.unlockAllButton.activeSelf);
    }

    [Fact]
    public void Coins_are_kept_checked_against_costs_and_rewarded_per_level()
    {
        StartMenu();
        MyStoreHandler store = MyStoreHandler.myStoreInstance;
        // setTotalCoins writes totalCoins_Earned, and getTotalCoins reads the same 700 back.
        store.setTotalCoins(700);
        Assert.Equal(700, PlayerPrefs.GetInt("totalCoins_Earned"));
        Assert.Equal(700, store.getTotalCoins());
        // buyProduct only answers whether the balance covers a product. Product 1 fits within 700
        // and product 2 does not, and neither call changes the balance.
        Assert.True(store.buyProduct(1));
        Assert.False(store.buyProduct(2));
        Assert.Equal(700, store.getTotalCoins());
        // Completing level 4 is expected to pay 300 coins.
        Assert.Equal(300, store.assignCoinsPerLevel(4));
    }

    [Fact]
    public void Vehicle_selection_shows_unlocks_and_starts_the_game_with_a_car()
    {
        // Selected_level 7 is expected to give the city set and skybox, and 8 the mountains.
        // initializeData is tapped again after each change so the handler reads the level anew.
        PlayerPrefs.SetInt("Selected_level", 7);
        StartMenu();
        var cars = Find<VehicleSelection_Handler>("VehicleSelection_Handler");
        Host.Tap("VehicleSelection_Handler", "initializeData");
        Assert.True(cars.City.activeSelf);
        Assert.False(cars.mountains.activeSelf);
        Assert.Same(cars.citySkybox, RenderSettings.skybox);
        // The first car has no left button and no lock.
        Assert.False(cars.leftButton.activeSelf);
        Assert.False(cars.carLocked.activeSelf);
        PlayerPrefs.SetInt("Selected_level", 8);
        Host.Tap("VehicleSelection_Handler", "initializeData");
        Assert.True(cars.mountains.activeSelf);
        Assert.Same(cars.MountainSkybox, RenderSettings.skybox);

        // Moving right switches the engine sound from car 0 to car 1, whose lock shows a price of
        // 500. The selection camera reaches z = 10 within 2.1 seconds.
        Host.Tap("VehicleSelection_Handler", "SelectionButtonEvent", "Right");
        Assert.False(cars.vehicleRev[0].GetComponent<AudioSource>().enabled);
        Assert.True(cars.vehicleRev[1].GetComponent<AudioSource>().enabled);
        Assert.True(cars.carLocked.activeSelf);
        Assert.Equal("500", cars.carLocked.transform.GetChild(0).GetComponent<Text>().text);
        Host.Wait(2.1f);
        Assert.Equal(10, cars.vehicleSelection_Cam.transform.position.z);

        // With too few coins, unlockCar shows insufficientCoins. With 600 coins it spends 500,
        // leaving 100, and records Car1 as owned.
        Host.Tap("VehicleSelection_Handler", "unlockCar");
        Assert.True(cars.insufficientCoins.activeSelf);
        MyStoreHandler.myStoreInstance.setTotalCoins(600);
        Host.Tap("VehicleSelection_Handler", "unlockCar");
        Assert.Equal(100, MyStoreHandler.myStoreInstance.getTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));

        // The first select on an owned car opens its colour picker without saving anything. The
        // second select saves selectedCar 1, and the Levels scene loads between 1.9 and 2.1
        // seconds later.
        Host.Tap("VehicleSelection_Handler", "selectCurrentCar");
        Assert.True(cars.colorPicker[1].activeSelf);
        Assert.False(PlayerPrefs.HasKey("selectedCar"));
        Host.Tap("VehicleSelection_Handler", "selectCurrentCar");
        Assert.Equal(1, PlayerPrefs.GetInt("selectedCar"));
        Host.Wait(1.9f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Host.Wait(0.2f);
        Assert.Equal("Levels", SceneManager.GetActiveScene().name);
    }
}
