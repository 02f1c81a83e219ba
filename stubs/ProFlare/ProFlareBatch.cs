// Stand-in for the ProFlare asset's flare batch: keeps the camera it draws flares for.
using UnityEngine;

public class ProFlareBatch : MonoBehaviour
{
    public Camera GameCamera;
    public Transform GameCameraTrans;
}
