// Stand-in for UnityEngine.UI's Graphic, Image and Text: material, fill and text kept as plain values.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Material material;
    }

    public class Image : Graphic
    {
        float _fillAmount = 1f;
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
        public bool fillClockwise = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
