/*
 * Scales its object with the camera, setting x and y to orthographicSize/21 on every size change
 * and leaving z at 1; it unsubscribes when destroyed.
 */
using UnityEngine;

public class PointSizeChange : MonoBehaviour
{
    [SerializeField] private CameraMover cameraMover;

    private void Start()
    {
        cameraMover.OnCameraSizeChange += UpdatePointSize;
    }

    private void OnDestroy()
    {
        cameraMover.OnCameraSizeChange -= UpdatePointSize;
    }

    private void UpdatePointSize()
    {
        float size = Camera.main.orthographicSize / 21f;
        transform.localScale = new Vector3(size, size, 1);
    }
}
