/*
 * Animates a talking character. StartTalking sets isTalk, and Update then flips talkMotion every
 * three seconds between 0 and a random gesture from 1 to 3. StopTalking resets both parameters.
 * StartAction pulses isGood for type 1, or isFail for any other type, for one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Woman : MonoBehaviour
{
    bool isTalking;

    float animTime;
    int talkMotion;

    void Start()
    {
        isTalking = false;
        animTime = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTalking == true)
        {
            animTime += Time.deltaTime;

            if (animTime > 3f)
            {
                if (talkMotion == 0)
                {
                    // Random.Range(0, 100) yields 0 to 99, and % 3 + 1 maps that to 1 to 3.
                    // Gesture 1 is slightly more likely, with 34 of the 100 values against 33 each
                    // for 2 and 3.
                    talkMotion = Random.Range(0, 100) % 3 + 1;
                }
                else
                {
                    talkMotion = 0;
                }

                GetComponent<Animator>().SetInteger("talkMotion", talkMotion);
                animTime = 0f;
            }
        }
    }

    IEnumerator TestAnimation()
    {
        yield return new WaitForSeconds(3f);
        StartTalking();

        yield return new WaitForSeconds(17f);
        StopTalking();
    }

    public void StartTalking()
    {
        isTalking = true;

        animTime = 0f;
        talkMotion = 0;

        GetComponent<Animator>().SetBool("isTalk", true);
    }

    public void StopTalking()
    {
        isTalking = false;

        GetComponent<Animator>().SetInteger("talkMotion", 0);
        GetComponent<Animator>().SetBool("isTalk", false);
    }

    public void StartAction(int type)
    {
        StartCoroutine(doAction(type));
    }

    IEnumerator doAction(int type)
    {
        if (type == 1)
        {
            GetComponent<Animator>().SetBool("isGood", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("isFail", true);
        }

        // Holding the bool true for one frame before clearing it makes it a single-frame pulse.
        yield return null;

        if (type == 1)
        {
            GetComponent<Animator>().SetBool("isGood", false);
        }
        else
        {
            GetComponent<Animator>().SetBool("isFail", false);
        }
    }
}
