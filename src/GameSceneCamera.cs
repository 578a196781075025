/*
 * While enabled, makes this object's child camera the main camera by disabling the previous main
 * camera and tagging its own one "MainCamera". On disable it undoes both steps.
 */
using UnityEngine;

namespace Briletec
{
  public class GameSceneCamera : MonoBehaviour
  {
    private Camera mainCamera;
    protected Camera Camera;

    void Awake()
    {
      Camera = GetComponentInChildren<Camera>();
    }

    void OnEnable()
    {
      // Camera.main is read before this camera is retagged, so it finds the camera that was main
      // before.
      mainCamera = Camera.main;
      if (mainCamera != null)
      {
        mainCamera.enabled = false;
      }

      Camera.tag = "MainCamera";
    }

    void OnDisable()
    {
      Camera.tag = "Untagged";
      if (mainCamera != null)
      {
        mainCamera.enabled = true;
        mainCamera = null;
      }
    }
  }
}
