/*
 * Declares an empty component with no fields or behavior, so attaching it adds nothing.
 */
using UnityEngine;
using ObreDor;

public class BuyInstallController : MonoBehaviour {

}
