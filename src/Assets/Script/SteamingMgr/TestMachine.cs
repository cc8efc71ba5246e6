/*
 * From Start on, keeps filling every cup in arrCups, passing each a fill value that grows with
 * elapsed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestMachine : MonoBehaviour
{
    [SerializeField]
    private ThrowObject_Espreso[] arrCups;

    private const float MAX_COMPLETE_TIMER = 3.5f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Fill_Espreso());
    }

    void Fill_Coffee(float value)
    {
        foreach (ThrowObject_Espreso traCup in arrCups)
        {
            traCup.FillCoffee(value);
        }
    }

    IEnumerator Fill_Espreso()
    {
        float curTimer = 0.0f;

        float value = 0f;

        while (true)
        {
            curTimer += 1 * Time.deltaTime;
            // The value is elapsed seconds divided by 3.5, so 1.75 seconds gives 0.5. It passes 1
            // after 3.5 seconds and keeps rising, since the loop has no exit.
            value = curTimer / MAX_COMPLETE_TIMER * 1;

            Debug.Log("value : " + value);

            Fill_Coffee(value);

            yield return new WaitForFixedUpdate();
        }
    }
}
