/*
 * Holds mouth and fireball references; its per-frame Update does nothing.
 */
using UnityEngine;

public class AttackController : MonoBehaviour
{
    public Transform dragonMouthPosition;
    public GameObject FireBall;
    private GameObject temp;
    private Transform attackPosition;

    void Update()
    {
    }
}
