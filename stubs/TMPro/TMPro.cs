// Stand-in for TextMeshPro (namespace TMPro): text components that keep their text and colour, and a
// dropdown that keeps its value.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
