/*
 * On a player collision, a ladder shows the gameplay handler's action button. Otherwise this
 * object's sibling index is stored as the door number and its grandparent's sibling index as the
 * house number.
 */
using UnityEngine;

public class CollisoinDetect : MonoBehaviour
{
    public bool Ladder = false;

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (Ladder)
            {
                Gameplay_Script_Handler.gsh.ActionButton.SetActive(true);
                return;
            }
            GameConstants.doorNo = gameObject.transform.GetSiblingIndex();
            GameConstants.HouseNo = gameObject.transform.parent.parent.GetSiblingIndex();
        }
    }
}
