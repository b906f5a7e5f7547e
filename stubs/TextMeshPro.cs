// Stand-in for TextMesh Pro (TMPro): a text that SetText fills with a number. Not TMP's code.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text { get; set; }

        public void SetText(string text, float arg0)
        {
            this.text = text.Replace("{0}", arg0.ToString());
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
