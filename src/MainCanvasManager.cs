/*
 * Holds scene references to two cameras and a blur effect for other components.
 */
using UnityEngine;

public class MainCanvasManager : InstanceBehaviour {
    public Camera cam;
    public Camera mainCam;
    public BlurEffect mainBlurFX;
}
