/*
 * Moves the camera with the target at the horizontal offset recorded at start, while the camera
 * keeps its own height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform followTarget;
    private Vector3 offset;
    private Vector3 pos;

    private void Start()
    {
        offset = transform.position - followTarget.transform.position;
    }

    private void Update()
    {
        pos = followTarget.transform.position + offset;
        pos.y = transform.position.y;
        transform.position = pos;
    }
}
