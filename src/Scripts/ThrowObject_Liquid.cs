/*
 * Spawns short-lived drop objects from a spill point while a held container is over the floor.
 * SettingType sets a scene parent name and two tint colours, and must run before InitLiquid for
 * them to apply. InitLiquid then builds a pool of inactive templates and starts the LiquidMilk
 * loop. Subclasses steer that loop through LoopCondition, DeductionCondition and the sound hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ThrowObject_Liquid : ThrowObject_Renew
{
    protected string strParentName = string.Empty;
    [HideInInspector]
    public bool isFloor = false;
    public int DROP_TEMPLATES_COUNT = 100;
   
    [SerializeField]
    private GameObject spill;
    
    private Transform tranPrefab;

    public enum LiquidType : int
    {
        Milk = 0,
        Espresso,
        Cinamon
    }

    [SerializeField]
    private Transform transSpillPos;
    private Vector3 spillPos;
    private GameObject[] dropTemplates;
    public Color liquidColor1;
    public Color liquidColor2;

    protected void InitLiquid()
    {
        GameObject obj = GameObject.Find(strParentName);
        if (obj != null)
        {
            tranPrefab = obj.transform;
        }
        // Read once here to place the templates; the loop reads transSpillPos again on every pass,
        // so drops follow the container.
        spillPos = transSpillPos.transform.position;

        dropTemplates = new GameObject[DROP_TEMPLATES_COUNT];
        for (int i = 0; i < DROP_TEMPLATES_COUNT; i++)
        {
            GameObject template = Instantiate(spill);
            template.GetComponent<SpillInfo>().objParent = gameObject;
            template.transform.localScale *= DynamicScale();
            template.transform.position = spillPos;
            // Reading .material gives each template its own material copy, so each one keeps a
            // fixed tint between the two colours.
            template.GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(liquidColor1, liquidColor2, Random.value));
            template.SetActive(false);

            if (tranPrefab != null)
            {
                template.transform.SetParent(tranPrefab);
            }

            dropTemplates[i] = template;
        }

        StartCoroutine(LiquidMilk());
    }

    protected void SettingType(LiquidType type)
    {
        switch (type)
        {
            case LiquidType.Milk:
                strParentName = "Milk_Trash";
                liquidColor1 = new Color(0.8207547f, 0.8207547f, 0.8207547f);
                liquidColor2 = new Color(0.6886792f, 0.6886792f, 0.6886792f); ;
                break;
            case LiquidType.Espresso:
                strParentName = "Espreso_Trash";
                liquidColor1 = new Color(0.216981f, 0.1365962f, 0.08699707f);
                liquidColor2 = new Color(0.3113208f, 0.1876113f, 0.1072f);
                break;

            case LiquidType.Cinamon:
                strParentName = "Cinamon_Trash";
                liquidColor1 = new Color(0.2169811f, 0.0440103f, 0.0440103f);
                liquidColor2 = new Color(0.2452829f, 0.07751865f, 0.07751865f);
                break;
        }
    }

    protected virtual float DynamicScale()
    {
        // Scales the prefab's size, so each drop is 45 to 65 percent of it.
        return Random.Range(0.45f, 0.65f);
    }

    protected virtual bool LoopCondition()
    {
        return isFloor;
    }

    protected virtual void DeductionCondition()
    {
        
    }

    protected virtual IEnumerator LiquidMilk()
    {
        do
        {
            Vector3 originalPosition = transSpillPos.position;

            // One drop per pass with a 0.02 s wait gives about 50 drops a second while the
            // condition holds.
            if (LoopCondition())
            {
                PlayLiquidSound();
                for (int i = 0; i < 1; i++)
                {
                    int idx = Random.Range(0, DROP_TEMPLATES_COUNT);
                    // Templates are cloned rather than used, so the pool stays intact; each clone
                    // is destroyed one second later.
                    GameObject effect = Instantiate(dropTemplates[idx]);
                    if (tranPrefab != null)
                    {
                        effect.transform.SetParent(tranPrefab);
                    }
                    effect.SetActive(true);
                    Rigidbody rigidbody = effect.GetComponent<Rigidbody>();
                    effect.transform.position = originalPosition + Random.insideUnitSphere * 0.01f;
                    // A small push: x and z between -0.5 and 0.5, and y between -0.2 and -0.1.
                    rigidbody.AddForce(new Vector3(Random.value - 0.5f, Random.value * 0.1f - 0.2f, Random.value - 0.5f));

                    StartCoroutine(DestroySpill(effect));
                }

                DeductionCondition();
            }
            else
            {
                StopLiquidSound();

                // Resumes on isFloor itself, not on LoopCondition.
                yield return new WaitUntil(() => isFloor == true);
            }
            yield return new WaitForSeconds(0.02f);
        }
        while (gameObject.activeSelf);
    }

    private IEnumerator DestroySpill(GameObject spill)
    {
        yield return new WaitForSeconds(1f);
        Destroy(spill);
    }

    protected virtual void PlayLiquidSound()
    {

    }

    protected virtual void StopLiquidSound()
    {

    }

}
