/*
 * On start, shows the rate prompt if RateMeController's conditions allow it.
 */
using UnityEngine;
using ObreDor.UI;

public class RateMeShower : MonoBehaviour
{
    void Start()
    {
        RateMeController.StartShow();       
    }
}
