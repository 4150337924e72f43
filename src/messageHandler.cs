/*
 * When a collider with a vThirdPersonController enters, it sends ObjectiveText to the gameplay
 * handler as the small objective text. If active is set, it calls the handler's ActiveObject
 * first.
 */
using UnityEngine;
using Invector.CharacterController;
using UnityEngine.UI;

public class messageHandler : MonoBehaviour
{
    public Gameplay_Script_Handler gsh;
    public string ObjectiveText;
    public bool active;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.GetComponent<vThirdPersonController>())
        {

            if (active)
            {
                gsh.ActiveObject();
            }
            
            gsh.smallobjective_text_new(ObjectiveText);
        }
    }

    void OnTriggerExit(Collider col)
    {
       
    }
}
