using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs from Start, so the 4 second hide happens only once, not on later enables.
/// </summary>
public class DisableParticle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(disable());
    }

    IEnumerator disable(){
        yield return new WaitForSeconds(4f);
        this.gameObject.SetActive(false);
    }

}
