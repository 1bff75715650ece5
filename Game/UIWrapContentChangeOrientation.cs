/*
 * Starts a coroutine that stores the screen size and device orientation. Every half second it
 * compares the stored size with the current screen and stores the new size when either dimension
 * differs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIWrapContentChangeOrientation : MonoBehaviour
{
    Vector2 resolution;
    DeviceOrientation orientation;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CheckForChange());
    }

    void OnEnable()
    {
    }

    IEnumerator CheckForChange()
    {
        resolution = new Vector2(Screen.width, Screen.height);
        orientation = Input.deviceOrientation;
        while (true)
        {
            if (resolution.x != Screen.width || resolution.y != Screen.height)
            {
                resolution = new Vector2(Screen.width, Screen.height);

            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
