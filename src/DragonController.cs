using UnityEngine;

/// <summary>
/// The dragon's controller, held by DragonAnimationCotroller. Nothing calls into it.
/// </summary>
public class DragonController : MonoBehaviour
{
}
