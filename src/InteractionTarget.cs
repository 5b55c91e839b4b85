using UnityEngine;

namespace Player
{
    /// <summary>
    /// Something in the scene that the player can look at.
    /// </summary>
    public class InteractionTarget : MonoBehaviour
    {
    }
}
