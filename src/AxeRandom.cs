/*
 * Delays each axe's animation by a random 0 to 3 seconds, so several axes in one scene do not
 * swing in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AxeRandom : MonoBehaviour
{

    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(waitToStartAnimation());
    }

    IEnumerator waitToStartAnimation()
   {
       // The disabled animator holds its pose until the random wait ends.
       anim.enabled = false;
       float randomTime = UnityEngine.Random.Range(0f, 3f);
       yield return new WaitForSeconds(randomTime);
       anim.enabled = true;
   }
    
   
}
