using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Each test starts the stand-in engine afresh and ends with no script exception.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest() { Host.Reset(); }

    public void Dispose() { Assert.Empty(Host.Errors); }

    /// <summary>An active object with a trigger box and the given scripts, woken at once.</summary>
    protected static GameObject Make(string name, params Type[] scripts)
    {
        var g = new GameObject(name);
        g.AddComponent<BoxCollider>().isTrigger = true;
        foreach (Type t in scripts) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// A level component on its own trigger box: its fields filled as the example's scenes fill them
    /// (inactive objects named after them), then the setup, then the object is activated.
    /// </summary>
    protected static T Place<T>(Action<T> setup = null, Transform parent = null) where T : Component
    {
        GameObject g = Scenes.Obj(typeof(T).Name, parent, false, typeof(BoxCollider), typeof(MeshRenderer), typeof(T));
        g.GetComponent<BoxCollider>().isTrigger = true;
        var script = g.GetComponent<T>();
        Scenes.Fill(script, false);
        setup?.Invoke(script);
        g.SetActive(true);
        return script;
    }

    /// <summary>A gameplay handler, filled but never woken, for components that only read or show its objects.</summary>
    protected static Gameplay_Script_Handler AtLevel(int level)
    {
        var gp = Scenes.Obj("Gameplay_Script_Handler", null, false, typeof(Gameplay_Script_Handler)).GetComponent<Gameplay_Script_Handler>();
        Scenes.Fill(gp, false);
        gp.selectedLevel_Prefs = level;
        return Gameplay_Script_Handler.gsh = gp;
    }

    /// <summary>An untagged object with a box, away from the origin.</summary>
    protected static GameObject Stranger()
    {
        GameObject g = Make("stranger");
        g.transform.position = new Vector3(0, 0, 50);
        Host.Step();
        return g;
    }

    /// <summary>An object tagged Player with a box, away from the origin until a test moves it.</summary>
    protected static GameObject Player()
    {
        var g = new GameObject("player") { tag = "Player" };
        g.AddComponent<BoxCollider>();
        g.AddComponent<Rigidbody>();
        g.transform.position = new Vector3(0, 0, -50);
        Host.Step();
        return g;
    }

    /// <summary>Starts the game as the example does: scene 0 leads to the main menu.</summary>
    protected static Menus_Script_Handler StartMenu()
    {
        Scenes.Register();
        Host.Load(0);
        Host.Step(2);
        return Menus_Script_Handler.msh;
    }

    /// <summary>Plays the menu, then loads the Levels scene on that level.</summary>
    protected static Gameplay_Script_Handler StartLevel(int level)
    {
        PlayerPrefs.SetInt("Selected_level", level);
        StartMenu();
        SceneManager.LoadScene("Levels");
        Host.Step();
        return Gameplay_Script_Handler.gsh;
    }

    /// <summary>Starts the level and presses OK on its objective once the loading screen is gone.</summary>
    protected static Gameplay_Script_Handler PlayLevel(int level)
    {
        Gameplay_Script_Handler gp = StartLevel(level);
        Host.Wait(5.1f);
        Host.Tap("Gameplay_Script_Handler", "Ok_dailoug_pressed");
        return gp;
    }

    /// <summary>Moves the object onto the target, and runs the frame in which physics sees it.</summary>
    protected static void Walk(GameObject walker, GameObject target)
    {
        walker.transform.position = target.transform.position;
        Host.Step();
    }

    protected static T Find<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    protected static int SaidCount(string start) { return Host.Said.Count(s => s.StartsWith(start)); }
}
