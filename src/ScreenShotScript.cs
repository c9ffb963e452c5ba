/*
 * Saves a PNG screenshot named with the current date and time, to the second, each time G is
 * pressed while left Shift is held.
 */
using UnityEngine;
using System;

public class ScreenShotScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G) && Input.GetKey(KeyCode.LeftShift))
        {
            ScreenShot();
        }
    }

    private void ScreenShot()
    {
        ScreenCapture.CaptureScreenshot("screenshot- " + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".png");
    }
}
