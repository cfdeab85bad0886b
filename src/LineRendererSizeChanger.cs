/*
 * Keeps a LineRenderer's width proportional to camera zoom, at orthographicSize/21, by listening
 * to the camera's size-change event from Start until the object is destroyed. The width is set
 * only once the size first changes.
 */
using UnityEngine;

public class LineRendererSizeChanger : MonoBehaviour
{
    [SerializeField] private CameraMover cameraMover;
    private LineRenderer lineRenderer;

    private void Start()
    {
        cameraMover.OnCameraSizeChange += UpdateWidth;

        lineRenderer = gameObject.GetComponent<LineRenderer>();
    }

    private void OnDestroy()
    {
        cameraMover.OnCameraSizeChange -= UpdateWidth;
    }

    private void UpdateWidth()
    {
        float size = Camera.main.orthographicSize / 21f;
        lineRenderer.widthMultiplier = size;
    }
}
