/*
 * Checks three small trigger and timer components on bare objects, stepping the host so entries
 * and timed effects fire, and bracketing each timed effect between two waits. Test parallelisation
 * is turned off for the whole assembly, since every test drives the same host and the same global
 * Unity state, such as PlayerPrefs and the active scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Small components on their own objects, woken as a running game wakes new objects.</summary>
public class SmallComponentTests : GameTest
{
    [Fact]
    public void Dialogedelay_hides_its_object_five_seconds_after_each_enable()
    {
        // The object is made active with Dialogedelay on it, and the five-second hide must fall
        // between 4.9 and 5.1 seconds. The check is repeated after re-enabling, which shows the
        // timer restarts on each enable.
        GameObject dialog = Make("dialog", typeof(Dialogedelay));
        Host.Wait(4.9f);
        Assert.True(dialog.activeSelf);
        Host.Wait(0.2f);
        Assert.False(dialog.activeSelf);
        dialog.SetActive(true);
        Host.Wait(4.9f);
        Assert.True(dialog.activeSelf);
        Host.Wait(0.2f);
        Assert.False(dialog.activeSelf);
    }

    [Fact]
    public void Partical_shows_its_particles_for_the_player_only()
    {
        var zone = Make("zone", typeof(partical)).GetComponent<partical>();
        zone.particals = Make("particals");
        zone.particals.SetActive(false);
        // The stranger is first stepped at 20 units away, so that moving it onto the zone counts
        // as an entry. Only the player's entry may show the particles.
        GameObject stranger = Make("stranger");
        stranger.transform.position = new Vector3(0, 0, 20);
        Host.Step();
        stranger.transform.position = zone.transform.position;
        Host.Step();
        Assert.False(zone.particals.activeSelf);
        Player().transform.position = zone.transform.position;
        Host.Step();
        Assert.True(zone.particals.activeSelf);
    }

    [Fact]
    public void DestroyPlantTrigger_switches_its_collider_off_two_seconds_after_any_entry()
    {
        GameObject plant = Make("plant", typeof(DestroyPlantTrigger));
        // Any object's entry counts here: the collider is still enabled at 1.9 seconds and off by
        // 2.1.
        GameObject stranger = Make("stranger");
        stranger.transform.position = new Vector3(0, 0, 20);
        Host.Step();
        stranger.transform.position = plant.transform.position;
        Host.Step();
        Host.Wait(1.9f);
        Assert.True(plant.GetComponent<BoxCollider>().enabled);
        Host.Wait(0.2f);
        Assert.False(plant.GetComponent<BoxCollider>().enabled);
    }
}
