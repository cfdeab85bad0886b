/*
 * Rescales and recentres a menu's box collider on each camera size change, in units of
 * orthographicSize/540; at size 540 the box is 510 by 1020 centred at (-695, 20, 10), and it
 * shrinks proportionally with smaller sizes.
 */
using UnityEngine;

public class MenuColliderUpdater : MonoBehaviour
{
    [SerializeField] private BoxCollider menuCollider;
    [SerializeField] private CameraMover cameraMover;

    private void Start()
    {
        cameraMover.OnCameraSizeChange += UpdateCollider;
    }

    private void UpdateCollider()
    {
        float binarySize = Camera.main.orthographicSize / 540f;

        Vector3 newsize = new(510f * binarySize, 1020f * binarySize, 1f);
        Vector3 newcenter = new(-695f * binarySize, 20f * binarySize, 10f);
        menuCollider.size = newsize;
        menuCollider.center = newcenter;
    }
}
