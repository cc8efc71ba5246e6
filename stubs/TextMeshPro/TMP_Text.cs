// Stand-in for TextMeshPro (TMPro): TMP_Text holds its string; TextMeshProUGUI is the UI text, TextMeshPro the 3D one.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        string _text = "";
        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; if (StandIn.Host.EchoText && !StandIn.Host.Building) System.Console.WriteLine("[text] " + name + ": " + _text); }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
