/*
 * Checks the small level scripts one at a time, each on its own trigger box with no scene loaded.
 * A test builds objects through the GameTest helpers Make and Place, moves a Player-tagged or
 * untagged object onto a box with Walk, advances time with Host.Step or Host.Wait, and then
 * asserts which objects are active. Boxes that must not touch sit ten units apart along z. The
 * inherited base resets Host before each test and fails the test if Host recorded any errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level components: triggers, timers, checkpoints, traffic, doors, mother's tasks, shops, ATM.</summary>
public class ComponentTests : GameTest
{
    /// <summary>
    /// This is the spot where Player() starts. Moving the player back here takes it out of every
    /// box near the origin, so the exit path runs.
    /// </summary>
    static readonly Vector3 Away = new Vector3(0, 0, -50);

    /// <summary>
    /// field names the public GameObject field that the trigger shows. playerOnly says whether an
    /// untagged object must leave it hidden, so OnCheckPoints is expected to react to any collider.
    /// </summary>
    [Theory]
    [InlineData(typeof(VaccumOnOff), "VacuumButton", true)]
    [InlineData(typeof(WaterBtnOnOFF), "VacuumButton", true)]
    [InlineData(typeof(MomTask3), "Itemtoshow", true)]
    [InlineData(typeof(OnCheckPoints), "checkPonts", false)]
    public void A_trigger_shows_its_object_on_entry(Type script, string field, bool playerOnly)
    {
        Component zone = Make("zone", script).GetComponent(script);
        Scenes.Fill(zone, false);
        // The field is read by reflection because each script declares its own field. GetField
        // finds only public instance fields, so a renamed or non-public field makes this line
        // throw.
        var shown = (GameObject)script.GetField(field).GetValue(zone);
        // The stranger goes first. If the player entered first, the object would already be on,
        // and the playerOnly case could not be told apart.
        Walk(Stranger(), zone.gameObject);
        Assert.Equal(!playerOnly, shown.activeSelf);
        Walk(Player(), zone.gameObject);
        Assert.True(shown.activeSelf);
    }

    [Fact]
    public void Plants_show_at_start_and_sprint_hides_while_the_player_stays()
    {
        var plants = Place<PlantsinHand>();
        // The button is switched on before the object wakes, so that hiding it on entry can be
        // seen.
        var sprint = Place<Sprint_on>(s => s.Sprint_btn.SetActive(true));
        // One frame lets start-up code show the plants before any player exists.
        Host.Step();
        Assert.True(plants.Plants.activeSelf);
        GameObject player = Player();
        Walk(player, sprint.gameObject);
        Host.Step();
        Assert.False(sprint.Sprint_btn.activeSelf);
        // Leaving and stepping once must bring the button back, so the script has to react within
        // one frame of the player being gone.
        player.transform.position = Away;
        Host.Step();
        Assert.True(sprint.Sprint_btn.activeSelf);
    }

    /// <summary>
    /// Times add up from placement. The cutscene hides between 2.9 and 3.1 s. Re-enabled at 3.1, it
    /// is still on at 6.0, so its three-second count restarts on each enable, and it is off again
    /// by 12.9. The particle is already off at 6.0, yet after being re-enabled then it is still on
    /// at 12.9. The panel hides between 12.9 and 13.1 s.
    /// </summary>
    [Fact]
    public void Timed_components_hide_their_objects()
    {
        var cutscene = Place<Cutscene_delay>(c => c.Time = 3);
        var particle = Place<DisableParticle>();
        var panel = Place<Paneloff>(p => p.Panel.SetActive(true));
        Host.Wait(2.9f);
        Assert.True(cutscene.gameObject.activeSelf);
        Host.Wait(0.2f);
        Assert.False(cutscene.gameObject.activeSelf);
        cutscene.gameObject.SetActive(true);
        Host.Wait(2.9f);
        Assert.True(cutscene.gameObject.activeSelf);
        Assert.False(particle.gameObject.activeSelf);
        particle.gameObject.SetActive(true);
        Host.Wait(6.9f);
        Assert.False(cutscene.gameObject.activeSelf);
        Assert.True(particle.gameObject.activeSelf);
        Assert.True(panel.Panel.activeSelf);
        Host.Wait(0.2f);
        Assert.False(panel.Panel.activeSelf);
    }

    [Fact]
    public void Checkpoints_count_once_on_their_manager()
    {
        // The manager is made first, and both checkpoints are parented to it; their counts are
        // expected to land on its currentCheckpoint.
        var manager = Scenes.Obj("manager", null, true, typeof(checkPointManger)).GetComponent<checkPointManger>();
        // Filled fields are bare objects, so the sound gets an AudioSource; the isPlaying check
        // below reads it.
        var forPlayer = Place<checkPointIActive>(c => c.CP_sound = Scenes.Obj("sound", null, true, typeof(AudioSource)), manager.transform);
        // Ten units along z keeps this box clear of the first one, so only the later walk touches
        // it.
        var forAny = Place<CheckPointIsActive>(c => c.transform.position = new Vector3(0, 0, 10), manager.transform);
        GameObject stranger = Stranger();
        // An untagged walker must leave the player-only checkpoint at zero.
        Walk(stranger, forPlayer.gameObject);
        Assert.Equal(0, manager.currentCheckpoint);
        Walk(Player(), forPlayer.gameObject);
        Assert.True(forPlayer.CP_sound.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, manager.currentCheckpoint);
        Assert.False(forPlayer.gameObject.activeSelf);
        // The stranger counts here and takes the total to 2. The first checkpoint is inactive by
        // now and cannot add again.
        Walk(stranger, forAny.gameObject);
        Assert.Equal(2, manager.currentCheckpoint);
        Assert.False(forAny.gameObject.activeSelf);
    }

    [Fact]
    public void Traffic_waits_while_the_player_is_in_front_of_it()
    {
        // Both traffic scripts get the same car and are expected to behave alike. Host.Reset at
        // the top of each pass clears the previous car.
        foreach (Type script in new[] { typeof(stopTrigger), typeof(TrafficScript) })
        {
            Host.Reset();
            GameObject car = Make("car", script);
            // The car is kept inactive while its mover and eight wheel children are added, so its
            // scripts wake with all of them in place.
            car.SetActive(false);
            var mover = car.AddComponent<SWS.splineMove>();
            mover.waypoints = new[] { Scenes.Obj("waypoint").transform };
            // A waypoint 100 units ahead gives the car somewhere to go once it is released.
            mover.waypoints[0].position = new Vector3(0, 0, 100);
            for (int i = 0; i < 8; i++) Scenes.Obj("wheel", car.transform, true, typeof(UnityStandardAssets.Utility.AutoMoveAndRotate));
            car.SetActive(true);
            GameObject player = Player();
            Walk(player, car);
            // The position is captured after the frame in which the player reached the car, so a
            // full second with no change shows the car is held.
            Vector3 stopped = car.transform.position;
            Host.Wait(1);
            Assert.Equal(stopped, car.transform.position);
            // Only TrafficScript is expected to stop the wheel spin. Child 7 is the last of the
            // eight wheels.
            if (script == typeof(TrafficScript)) Assert.False(car.transform.GetChild(7).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled);
            player.transform.position = Away;
            Host.Wait(1);
            // More than four units in one second shows the car has set off toward the waypoint
            // again, and wheel child 4 spinning shows the wheels were restored.
            Assert.True(car.transform.position.z > stopped.z + 4);
            Assert.True(car.transform.GetChild(4).GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled);
        }
    }

    [Fact]
    public void Doors_open_for_the_player_and_clear_their_bool_after_an_exit()
    {
        // The door's Animator starts disabled, so the test can see the first trigger switch it on.
        var door = Scenes.Obj("door", null, true, typeof(Animator)).GetComponent<Animator>();
        door.enabled = false;
        // PositiveSide picks the bool: true sets doorOpen, and the default false sets
        // doorOpenOther.
        var front = Place<AutomaticDoorOpen>(d => d.PositiveSide = true, door.transform);
        var back = Place<AutomaticDoorOpen>(d => d.transform.position = new Vector3(0, 0, 10), door.transform);
        var shutter = Place<shutterup>(s => s.transform.position = new Vector3(0, 0, 20));
        shutter.shutter.AddComponent<Animator>().enabled = false;
        GameObject player = Player();
        Walk(player, front.gameObject);
        Assert.True(door.enabled);
        Assert.True(door.GetBool("doorOpen"));
        // Walking to the back box is also the exit from the front one, which starts the clearing
        // of doorOpen.
        Walk(player, back.gameObject);
        Assert.True(door.GetBool("doorOpenOther"));
        // Trace: doorOpen is still set 0.9 s after that exit and cleared after 0.2 s plus the
        // shutter frame, so clearing takes about one second. doorOpenOther is exited at the
        // shutter walk and clears between 0.2 and 1.2 s after it.
        Host.Wait(0.9f);
        Assert.True(door.GetBool("doorOpen"));
        Walk(player, shutter.gameObject);
        Assert.True(shutter.shutter.GetComponent<Animator>().enabled);
        Host.Wait(0.2f);
        Assert.False(door.GetBool("doorOpen"));
        Assert.True(door.GetBool("doorOpenOther"));
        Host.Wait(1);
        Assert.False(door.GetBool("doorOpenOther"));
        // (0,1,0,0) is half a turn about y. The trigger is expected to bring it back to identity
        // within 2.1 s.
        front.transform.rotation = new Quaternion(0, 1, 0, 0);
        Host.Wait(2.1f);
        Assert.Equal(Quaternion.identity, front.transform.rotation);
    }

    [Fact]
    public void The_mothers_dialogue_hands_over_the_item_and_leads_on_by_level()
    {
        // Levels 4 and 5 differ only in what the dialogue leads to. Each pass resets Host and
        // installs a handler at that level for MomTask to read.
        foreach (int level in new[] { 4, 5 })
        {
            Host.Reset();
            AtLevel(level);
            var mom = Place<MomTask>(m => { m.Footpair.SetActive(true); m.ItemTopick.SetActive(true); });
            // Times from entry: the dialogue comes on and Footpair goes off at once. The collider
            // is off by 0.75 s. The item is hidden and the fade is on by 2.25 s. The handover and
            // the second dialogue are up by 3.25 s, and the second dialogue is gone by 5.25 s.
            Walk(Player(), mom.gameObject);
            Assert.True(mom.Dialoguebox.activeSelf);
            Assert.False(mom.Footpair.activeSelf);
            Host.Wait(0.75f);
            Assert.False(mom.GetComponent<BoxCollider>().enabled);
            Host.Wait(1.5f);
            Assert.False(mom.ItemTopick.activeSelf);
            Assert.True(mom.fadein.activeSelf);
            Host.Wait(1);
            // Only level 5 goes on to the next footprints, and only level 4 goes on to the cooking
            // footprints and item checked below.
            Assert.Equal(level == 5, mom.Footpair1.activeSelf);
            Assert.True(mom.Handover_item.activeSelf && mom.Dialoguebox1.activeSelf);
            Assert.False(mom.Dialoguebox.activeSelf || mom.fadein.activeSelf);
            Host.Wait(2);
            Assert.False(mom.Dialoguebox1.activeSelf);
            Assert.Equal(level == 4, mom.footPrintCook.activeSelf && mom.cookingItem1.activeSelf);
        }
    }

    [Fact]
    public void Swaps_pickups_and_the_piano_trigger_run_on_their_timings()
    {
        // The three scripts sit at z 0, 10 and 20, so each walk enters just one box.
        var swap = Place<MomTask1>(m => m.Itemtohide.SetActive(true));
        var pickup = Place<MomTask2>(m => { m.transform.position = new Vector3(0, 0, 10); m.gift2.SetActive(true); });
        var piano = Place<pianoplay>(p => { p.transform.position = new Vector3(0, 0, 20); p.triggeryellow.SetActive(true); });
        // One frame is enough for the piano script to show its footprints at start.
        Host.Step();
        Assert.True(piano.Footprints.activeSelf);
        GameObject player = Player();
        Walk(player, swap.gameObject);
        // Swap trace: the hidden item stays until 0.9 s, both items are off by 1.1 s, and the new
        // item appears by 1.5 s.
        Host.Wait(0.9f);
        Assert.True(swap.Itemtohide.activeSelf);
        Host.Wait(0.2f);
        Assert.False(swap.Itemtohide.activeSelf || swap.Itemtoshow.activeSelf);
        Host.Wait(0.4f);
        Assert.True(swap.Itemtoshow.activeSelf);

        Walk(player, pickup.gameObject);
        Assert.True(pickup.pickup_btn.activeSelf);
        // Pickup trace: the button comes on at entry, the collider is off by 0.75 s, and by 1.85 s
        // the gift is hidden and the follow-ups are shown.
        Host.Wait(0.75f);
        Assert.False(pickup.GetComponent<BoxCollider>().enabled);
        Assert.True(pickup.gift2.activeSelf);
        Host.Wait(1.1f);
        Assert.False(pickup.gift2.activeSelf);
        Assert.True(pickup.Itemtoshow.activeSelf && pickup.Footpair.activeSelf);

        Walk(player, piano.gameObject);
        Assert.False(piano.triggeryellow.activeSelf);
        // Piano trace: the footprints go between 0.45 and 0.55 s after entry and are replaced by
        // the next trigger.
        Host.Wait(0.45f);
        Assert.True(piano.Footprints.activeSelf);
        Host.Wait(0.1f);
        Assert.False(piano.Footprints.activeSelf);
        Assert.True(piano.Nexttrigger.activeSelf);
    }

    [Fact]
    public void Baby_pickups_swap_the_models_and_remove_the_trigger()
    {
        var baby = Place<babypickuptrigger>(b => b.baby_pickup.SetActive(true));
        var behindCutscene = Place<babypickuptriggernew>(b => b.baby_pickup.SetActive(true));
        // Both objects get the Pickupsit tap at the same instant, so both timelines start
        // together.
        Host.Tap(baby.gameObject, "Pickupsit");
        Host.Tap(behindCutscene.gameObject, "Pickupsit");
        Assert.True(behindCutscene.Cut_Scene.activeSelf);
        // Plain pickup: the old model is off at 1.3 s with the drop model still hidden, the drop
        // is shown by 1.5 s, and the script is gone by 2.0 s. The cutscene variant swaps models
        // between 1.5 and 2.0 s and is gone by 4.5 s.
        Host.Wait(1.3f);
        Assert.False(baby.baby_pickup.activeSelf);
        Assert.False(baby.baby_drop.activeSelf);
        Host.Wait(0.2f);
        Assert.True(baby.baby_drop.activeSelf);
        Assert.True(behindCutscene.baby_pickup.activeSelf);
        Host.Wait(0.5f);
        // Unity's overloaded == reports a destroyed object as null, and that is how removal is
        // checked here.
        Assert.True(baby == null);
        Assert.True(behindCutscene.baby_drop.activeSelf);
        Assert.False(behindCutscene.baby_pickup.activeSelf);
        Host.Wait(2.5f);
        Assert.True(behindCutscene == null);
    }

    [Theory]
    [InlineData(typeof(Shopping3dClothes), "Clothes2D")]
    [InlineData(typeof(Shopping3dCosmetics), "Cosmetics2D")]
    [InlineData(typeof(Shopping3dGrocery), "Grocery2D")]
    [InlineData(typeof(Shopping3dToys), "Toys2D")]
    public void A_shop_opens_on_entry_and_closes_once_both_items_are_taken(Type script, string list)
    {
        // The MeshRenderer lets the test see the shop turn its own renderer off at the end.
        GameObject shop = Make("shop", script, typeof(MeshRenderer));
        Component s = shop.GetComponent(script);
        Scenes.Fill(s, false);
        // Reads the shop's public fields by name, because each shop type declares its own list
        // field.
        GameObject Field(string name) { return (GameObject)script.GetField(name).GetValue(s); }
        Field("item1").SetActive(true);
        Field("item2").SetActive(true);
        Walk(Player(), shop);
        // Each change is followed by exactly one frame, so the shop must notice the item states
        // within that frame.
        Host.Step();
        Assert.True(Field(list).activeSelf && Field("ShoppingScroll").activeSelf && Field("BucketSet").activeSelf);
        // With one item still out, the list must stay open. It closes only when both items are
        // gone.
        Field("item1").SetActive(false);
        Host.Step();
        Assert.True(Field(list).activeSelf);
        Field("item2").SetActive(false);
        Host.Step();
        Assert.False(Field(list).activeSelf || Field("ShoppingScroll").activeSelf || Field("BucketSet").activeSelf || Field("FP").activeSelf);
        Assert.False(shop.GetComponent<MeshRenderer>().enabled);
        Assert.True(Field("NextTrigger").activeSelf);
    }

    [Fact]
    public void The_mall_panel_takes_eight_clicks()
    {
        var mall = Place<Shopping_Mall_Item_Selection>(m =>
        {
            // Nine entries, indices 0 to 8. The clicks use 1 to 8, so entry 0 serves as a control
            // that must stay active.
            m.PurchasingItems = Enumerable.Range(0, 9).Select(i => Scenes.Obj("item" + i)).ToArray();
            m.Bucket = Enumerable.Range(0, 9).Select(i => Scenes.Obj("bucket" + i)).ToArray();
        });
        for (int i = 1; i <= 8; i++)
        {
            Assert.True(mall.gameObject.activeSelf);
            // Each OnClickItemN must hide entry N of both arrays. The panel itself stays open
            // until the eighth click.
            Host.Tap(mall.gameObject, "OnClickItem" + i);
            Assert.False(mall.PurchasingItems[i].activeSelf || mall.Bucket[i].activeSelf);
        }
        Assert.False(mall.gameObject.activeSelf);
        Assert.True(mall.PurchasingItems[0].activeSelf);
    }

    [Fact]
    public void The_ATM_opens_once_and_hides_its_arrow_and_stars()
    {
        var atm = Place<Atmtrigger>(a => { a.arrow.SetActive(true); a.stars.SetActive(true); });
        GameObject player = Player();
        Walk(player, atm.gameObject);
        Assert.True(atm.atmpanel.activeSelf);
        // By 0.55 s the collider is off and the arrow is hidden, so the re-entry below finds no
        // live trigger and the panel stays closed.
        Host.Wait(0.55f);
        Assert.False(atm.GetComponent<BoxCollider>().enabled);
        Assert.False(atm.arrow.activeSelf);
        atm.atmpanel.SetActive(false);
        player.transform.position = Away;
        Host.Step();
        Walk(player, atm.gameObject);
        Assert.False(atm.atmpanel.activeSelf);
        Assert.True(atm.stars.activeSelf);
        // The stars are still on after the re-entry and are gone within six more seconds.
        Host.Wait(6);
        Assert.False(atm.stars.activeSelf);
    }
}
