using UnityEngine;

namespace SolitaireGame
{
    /// <summary>
    /// One theme background, with its own video button.
    /// </summary>
    public class bgPanel : MonoBehaviour
    {
        public GameObject VedioBtn;
    }
}
