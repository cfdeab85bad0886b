/*
 * Converts a mouse position in screen pixels to world coordinates for the current main camera. For
 * example, on a 1920x1080 screen with size 5, the screen centre (960,540) maps to the camera's x
 * and y; y is held at least 0.01 and z is always 0.
 */
using UnityEngine;

public static class CoordsTransformator
{
    public static Vector3 Transform(Vector3 MouseCoords)
    {
        Vector3 CameraPosition = Camera.main.transform.position;
        double size = Camera.main.orthographicSize;
        double width = Screen.width;
        double height = Screen.height;
        double CameraHeight = size * 2;
        double CameraWidth = CameraHeight * width / height;
        float newx = (float)(MouseCoords.x / width * CameraWidth);
        float newy = (float)(MouseCoords.y / height * CameraHeight);
        Vector3 offset = new(newx, newy, 0);
        Vector3 halfView = new((float)CameraWidth / 2, (float)CameraHeight / 2, CameraPosition.z);
        Vector3 world = CameraPosition + offset - halfView;
        return new Vector3(world.x, Mathf.Max(world.y, 0.01f), 0);
    }
}
