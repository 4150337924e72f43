/*
 * On Start, copies this scene's objective strings into a new levelObjs array on the shared
 * gameplay handler.
 */
using UnityEngine;

public class levelObjectives : MonoBehaviour
{
    public string[] ObjectiveText;

    void Start()
    {
        Gameplay_Script_Handler.gsh.levelObjs = new string[ObjectiveText.Length];
        for (int i = 0; i < ObjectiveText.Length; i++)
        {
            Gameplay_Script_Handler.gsh.levelObjs[i] = ObjectiveText[i];
        }
    }
}
