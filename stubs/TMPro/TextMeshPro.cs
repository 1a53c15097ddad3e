// Stand-in for TextMesh Pro (TMPro.TextMeshPro): a text and its color.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
