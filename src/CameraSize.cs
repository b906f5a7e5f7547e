using UnityEngine;

public class CameraSize : MonoBehaviour {

    Camera mainCamera;
    float curCamAspect;
    
    float targetWidth = 1024f;
    float targetHeight = 768f;
    
    // Use this for initialization
    void Start () {
        mainCamera = Camera.main;
        UpdateCameraSize();
    }

    void UpdateCameraSize() {
        curCamAspect = mainCamera.aspect;
        float pixelsToUnits = 0.005f;
        //resize orthographic camera
        mainCamera.orthographicSize = targetHeight * pixelsToUnits;
    }

    // Update is called once per frame
    void Update () {
        if (curCamAspect != mainCamera.aspect) {
            UpdateCameraSize();
        }
    }
}
