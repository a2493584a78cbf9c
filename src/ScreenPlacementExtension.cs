/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors, optionally
 * inset by a pixel offset and using a chosen camera. Every public overload forwards to
 * DoScreenPlacement, filling in Vector2.zero for the offset and Camera.main for the camera when
 * they are not given. The GameObject versions act on its transform.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{
    #region GameObject

    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }

    #endregion

    #region Transform

    /// <summary>
    /// Same four forms as the GameObject region, taking the Transform directly.
    /// </summary>
    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        target.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        target.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        target.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        target.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }
    #endregion Transform

    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        Vector3 rescaledPosition = Vector3.zero;
        // Depth from the camera to the target along z, passed as the z of ScreenToWorldPoint so
        // the object keeps its own depth. A camera at z -10 and a target at 0 give 10.
        float distanceToMainPlane = -renderingCamera.transform.position.z + target.position.z;

        // Offsets push inward from the named edge. x is added from the left edge and subtracted
        // from the right, and y is subtracted from the top and added from the bottom. In the
        // middle column x is added to the centre, and in the middle row y is subtracted from it.
        switch (position)
        {
            case ScreenPosition.UpperLeft:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so an odd width such as 1081 uses 540.
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.UpperRight:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.Left:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.Middle:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.Right:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.LowerLeft:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.LowerMiddle:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, pixelsFromEdge.y, distanceToMainPlane));
                break;
            case ScreenPosition.LowerRight:
                rescaledPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distanceToMainPlane));
                break;
        }

        // A position value that no case matches leaves rescaledPosition at zero, so the target is
        // moved to the world origin.
        target.position = rescaledPosition;
    }
}
