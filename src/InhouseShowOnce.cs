/*
 * Keeps only the first instance awakened in the app session; each later copy destroys its own game
 * object.
 */
using UnityEngine;

public class InhouseShowOnce : MonoBehaviour
{
    private static bool showed;

    void Awake()
    {
        if (showed)
        {
            Destroy(gameObject);
        }
        else
        {
            showed = true;
        }
    }
}
