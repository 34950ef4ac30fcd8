/*
 * On its first Start, marks its GameObject to survive later scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
       void Start()
       {
              GameObject.DontDestroyOnLoad(gameObject);   
       }
}
