/*
 * Moves and zooms an orthographic camera from keyboard input each frame, keeping its view inside a
 * vertical band from y=0 to maxY, and raises events that line, point and menu scalers subscribe
 * to.
 */
using System;
using UnityEngine;


public class CameraMover : MonoBehaviour
{
    public int a = 10;
    public Action OnCameraSizeChange;
    public Action OnAnyCameraChange;
    public Transform camTransform;
    private Camera cameraobj;
    private readonly float alpha = 0.05f;
    private readonly float eps = 0.00001f;
    private readonly float zoomeps = 0.01f;
    private readonly float maxY = 100000f;

    private void Awake()
    {
        camTransform = gameObject.GetComponent<Transform>();
        cameraobj = gameObject.GetComponent<Camera>();
    }

    /// <summary>
    /// Returns half the view's width and half its height, since orthographicSize is half the view
    /// height; for example size 5 on a 1920x1080 screen gives (8.89, 5, 0).
    /// </summary>
    public Vector3 GetDeltaVector()
    {
        float size = cameraobj.orthographicSize;
        float deltaX = size * Screen.width / Screen.height;
        return new Vector3(deltaX, size, 0);
    }

    private void Start()
    {
        // Places the camera so the lower-left corner of the view sits at the origin, with eps
        // keeping the bottom edge just above y=0.
        camTransform.position = GetDeltaVector() + new Vector3(0, eps, camTransform.position.z);
    }

    private void LateUpdate()
    {
        // Pans 5% of the current size per frame, so with size 10 each held key moves 0.5 units.
        float step = alpha * cameraobj.orthographicSize;
        if (Input.GetKey(KeyCode.W))
        {
            // Clamps the centre so the top edge stays below maxY by eps.
            camTransform.position = new Vector3(camTransform.position.x, Mathf.Min(camTransform.position.y + step, (maxY - GetDeltaVector().y) - eps), camTransform.position.z);
            OnAnyCameraChange?.Invoke();
        }

        if (Input.GetKey(KeyCode.A))
        {
            camTransform.position += step * Vector3.left;
            OnAnyCameraChange?.Invoke();
        }

        if (Input.GetKey(KeyCode.D))
        {
            camTransform.position += step * Vector3.right;
            OnAnyCameraChange?.Invoke();
        }

        if (Input.GetKey(KeyCode.S))
        {
            // Clamps the centre so the bottom edge stays above y=0 by eps.
            camTransform.position = new Vector3(camTransform.position.x, Mathf.Max(camTransform.position.y - step, GetDeltaVector().y + eps), camTransform.position.z);
            OnAnyCameraChange?.Invoke();
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            float oldSize = cameraobj.orthographicSize;
            // Zooms out by 1% per frame, then undoes that exact amount if the grown view would
            // cross y=0 or maxY; both events still fire when the change is undone.
            cameraobj.orthographicSize += zoomeps * cameraobj.orthographicSize;
            if ((camTransform.position - GetDeltaVector()).y < eps)
            {
                cameraobj.orthographicSize -= zoomeps * oldSize;
            }
            else if ((camTransform.position + GetDeltaVector()).y >= eps + maxY)
            {
                cameraobj.orthographicSize -= zoomeps * oldSize;
            }
            OnAnyCameraChange?.Invoke();
            OnCameraSizeChange?.Invoke();
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            // Zoom in has no lower bound on size.
            cameraobj.orthographicSize -= zoomeps * cameraobj.orthographicSize;
            OnAnyCameraChange?.Invoke();
            OnCameraSizeChange?.Invoke();
        }
    }
}
