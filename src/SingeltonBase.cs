using UnityEngine;

/// <summary>
/// Base for the scene's single managers. Instance is the one in the scene, set when it wakes.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : SingeltonBase<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
