/*
 * Floats a text label upward while fading its face colour to transparent, then destroys the
 * object. Awake caches the label's material and starts AniMove, which calls GameMgr's Danger once
 * before the loop. OnDestroy destroys the cached material.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Danger : MonoBehaviour
{
    [SerializeField]
    TextMeshPro text;

    public float MAX_HEIGHT_COUNT;
    public float fWaitTime;
    public float fIncValue;

    Renderer renderer;
    Material material;
    void Awake()
    {
        renderer = text.GetComponent<Renderer>();
        // Reading renderer.material gives this renderer its own material instance. Keeping a
        // reference lets OnDestroy destroy exactly that instance.
        material = renderer.material;
        renderer.material = material;
        StartCoroutine(AniMove());
    }

    void OnDestroy()
    {
        Destroy(material);
    }

    IEnumerator AniMove()
    {
        Vector3 pos = transform.localPosition;
        Color bColor = renderer.material.GetColor("_FaceColor");
        Color aColor = bColor;
        aColor.a = 0;

        GameMgr.GetInstance().Danger();
        do
        {
            // Each step raises y by fIncValue, moves the colour 5% of the way to transparent, then
            // waits fWaitTime. fIncValue must be positive for y to reach MAX_HEIGHT_COUNT. E.g.
            // rising 1 unit in steps of 0.1 takes about ten steps, and alpha falls to roughly 0.6
            // of its start before the clamp at the top snaps it to 0.
            pos.y += fIncValue;
            bColor = Color.Lerp(bColor, aColor, 0.05f);
            if (pos.y >= MAX_HEIGHT_COUNT)
            {
                pos.y = MAX_HEIGHT_COUNT;
                bColor = aColor;
            }
            transform.localPosition = pos;
            renderer.material.SetColor("_FaceColor", bColor);
            yield return new WaitForSeconds(fWaitTime);
        } while (pos.y < MAX_HEIGHT_COUNT);

        Destroy(this.gameObject);
    }
}
