/*
 * Keeps this object facing a camera each frame, after other updates have moved things.
 */
using UnityEngine;

public class Billboard : MonoBehaviourExt
{
    public bool lookAt;
    public Transform cam;

    void Start()
    {
        if(cam == null)
        {
            cam = Camera.main.transform;
        }
    }

    void LateUpdate()
    {
        if (cam != null)
        {
            if (lookAt)
            {
                Vector3 eulerAngles = transform.eulerAngles;
                transform.LookAt(cam);
                // Puts back the saved X and Z angles so only the yaw from LookAt is applied.
                transform.eulerAngles = new Vector3(eulerAngles.x, transform.eulerAngles.y, eulerAngles.z);
            }
            else
            {
                transform.rotation = cam.rotation;
            }
            
        }
    }

}
