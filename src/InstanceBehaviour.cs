using UnityEngine;

/// <summary>
/// Registers itself in InstancePool under its own type when it wakes.
/// </summary>
public class InstanceBehaviour : MonoBehaviour
{
    public virtual void Awake()
    {
        InstancePool.Add(this);
    }
}
