/*
 * Darkens the view by drawing a colored quad whose alpha is the largest of three independent
 * levels: an animated level stepped by the Fade coroutine, a UI level and an explicit level. Awake
 * builds the quad mesh and material on this object, then either starts a fade-in or holds the
 * screen fully faded. FadeIn and FadeOut start coroutines that move the animated level each frame
 * and call an optional callback at the end. Every change goes through SetMaterialAlpha, which
 * writes the combined alpha to the material and hides the renderer while it is zero.
 */
using System.Collections;
using UnityEngine;

public class OVRScreenFadeCustom : MonoBehaviour
{
    [Tooltip("Fade duration")]
    public float fadeTime = 1f;
    [Tooltip("Screen color at maximum fade")]
    public Color fadeColor = new Color(0.01f, 0.01f, 0.01f, 1.0f);
    public bool fadeOnStart = true;
    /// <summary>
    /// Applied to the fade material each time its alpha is set.
    /// </summary>
    public int renderQueue = 5000;

    /// <summary>
    /// Set at the end of Awake and cleared in OnDestroy only if it still points at this component.
    /// </summary>
    public static OVRScreenFadeCustom instance { get; private set; }
    /// <summary>
    /// Current alpha value
    /// </summary>
    public float currentAlpha { get { return Mathf.Max(explicitFadeAlpha, animatedFadeAlpha, uiFadeAlpha); } }
    // 1 is fully faded out
    private float explicitFadeAlpha;
    private float animatedFadeAlpha;
    private float uiFadeAlpha;

    private MeshRenderer fadeRenderer;
    private MeshFilter fadeMesh;
    private Material fadeMaterial;

    private bool isFading;

    void Awake()
    {
        // Objects named with this prefix drop the component before building anything or setting
        // instance.
        if (gameObject.name.StartsWith("OculusMRC_"))
        {
            Destroy(this);
            return;
        }
        // Create mesh and renderer
        fadeMaterial = new Material(Shader.Find("Oculus/Unlit Transparent Color"));
        fadeMesh = gameObject.AddComponent<MeshFilter>();
        fadeRenderer = gameObject.AddComponent<MeshRenderer>();
        var mesh = new Mesh();
        fadeMesh.mesh = mesh;
        // Create two triangles
        var vertices = new Vector3[4];
        // The quad spans -2 to 2 on x and y, one unit ahead on this object's local z axis.
        var width = 2f;
        var height = 2f;
        var z = 1f;
        vertices[0] = new Vector3(-width, -height, z);
        vertices[1] = new Vector3(width, -height, z);
        vertices[2] = new Vector3(-width, height, z);
        vertices[3] = new Vector3(width, height, z);
        mesh.vertices = vertices;

        var triangles = new int[2 * 3];
        // Winding 0-2-1 and 2-3-1 is clockwise when viewed from the -z side, which is the side the
        // normals face.
        triangles[0] = 0;
        triangles[1] = 2;
        triangles[2] = 1;
        triangles[3] = 2;
        triangles[4] = 3;
        triangles[5] = 1;
        mesh.triangles = triangles;

        var normals = new Vector3[4];
        normals[0] = Vector3.back;
        normals[1] = Vector3.back;
        normals[2] = Vector3.back;
        normals[3] = Vector3.back;
        mesh.normals = normals;

        var uv = new Vector2[4];
        uv[0] = new Vector2(0, 0);
        uv[1] = new Vector2(1, 0);
        uv[2] = new Vector2(0, 1);
        uv[3] = new Vector2(1, 1);
        mesh.uv = uv;

        // Initialize to fully transparent
        explicitFadeAlpha = 0f;
        animatedFadeAlpha = 0f;
        uiFadeAlpha = 0f;
        if (fadeOnStart)
            FadeIn(null);
        else
        {
            // Without a start fade the screen begins fully covered.
            animatedFadeAlpha = 1;
            SetMaterialAlpha();
        }

        instance = this;
    }

    public void FadeIn(System.Action callback)
    {
        StartCoroutine(Fade(1f, 0f, callback));
    }

    public void FadeOut(System.Action callback)
    {
        StartCoroutine(Fade(0f, 1f, callback));
    }

    void OnEnable()
    {
        // OnEnable runs right after Awake, so with fadeOnStart off it zeroes the level Awake just
        // set to 1; the material keeps its alpha until the next SetMaterialAlpha call.
        if (fadeOnStart == false)
        {
            explicitFadeAlpha = 0f;
            animatedFadeAlpha = 0f;
            uiFadeAlpha = 0f;
        }
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
        if (fadeRenderer != null)
        {
            Destroy(fadeRenderer);
        }
        if (fadeMaterial != null)
        {
            Destroy(fadeMaterial);
        }
        if (fadeMesh != null)
        {
            Destroy(fadeMesh);
        }
    }

    /// <summary>
    /// Controls the fading with UI elements. This does not take into account the normal animated transitions
    /// or the explicit fading. Combined them with max.
    /// </summary>
    /// <param name="level">
    /// Level.
    /// </param>
    public void SetUIFade(float level)
    {
            // Clamped to 0..1, whereas SetExplicitFade stores its level as given.
            uiFadeAlpha = Mathf.Clamp01(level);
        SetMaterialAlpha();
    }

    /// <summary>
    /// Controls the fading based on an app-specified state. This does not take into account the normal animated transitions
    /// or the UI fading. Combined them with max.
    /// </summary>
    /// <param name="level">
    /// Level.
    /// </param>
    public void SetExplicitFade(float level)
    {
        
            explicitFadeAlpha = level;
        SetMaterialAlpha();
    }

    IEnumerator Fade(float startAlpha, float endAlpha, System.Action callback)
    {
        float elapsedTime = 0.0f;
        // With fadeTime at zero or below the loop is skipped and the level jumps straight to
        // endAlpha.
        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.deltaTime;
            // Example: fadeTime 1 and a first frame of 0.25 s give Lerp(1, 0, 0.25) = 0.75 during
            // FadeIn.
            animatedFadeAlpha = Mathf.Lerp(startAlpha, endAlpha, Mathf.Clamp01(elapsedTime / fadeTime));
            SetMaterialAlpha();
            yield return new WaitForEndOfFrame();
        }
        // Pins the exact end value, since the last step can overshoot time but not the clamped
        // fraction.
        animatedFadeAlpha = endAlpha;
        SetMaterialAlpha();
        if (callback != null)
        {
            // Runs after the final alpha is applied; with overlapping fades, each coroutine writes
            // animatedFadeAlpha and the later one in a frame wins.
            callback();
        }
    }

    /// <summary>
    /// Fades the screen in.
    /// </summary>
    public void FadeIn()
    {
        StartCoroutine(Fade(1f, 0f, null));
    }

    /// <summary>
    /// Fades the screen out.
    /// </summary>
    public void FadeOut()
    {
        StartCoroutine(Fade(0f, 1f, null));
    }

    private void SetMaterialAlpha()
    {
        var color = fadeColor;
        color.a = currentAlpha;
        // isFading is updated even when no material exists, so IsFade still tracks the combined
        // alpha.
        isFading = color.a > 0;
        if (fadeMaterial != null)
        {
            fadeMaterial.color = color;
            fadeMaterial.renderQueue = renderQueue;
            fadeRenderer.material = fadeMaterial;
            fadeRenderer.enabled = isFading;
        }
    }

    /// <summary>
    /// Returns only the animated level, so UI and explicit fades are not reflected here.
    /// </summary>
    public float getAlpha()
    {
        return animatedFadeAlpha;
    }

    public bool IsFade()
    {
        return isFading;
    }
}
