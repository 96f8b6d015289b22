// Stand-in for the HighlightingSystem outline effect (Highlighter): a component that draws no outline.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        /// <summary>Picks up changed renderers and materials; there is nothing to redo here.</summary>
        public void ReinitMaterials()
        {
        }
    }
}
