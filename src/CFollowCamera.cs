/*
 * Holds the camera at _offset from _target, placing it there on start and easing toward it in
 * LateUpdate.
 */
using UnityEngine;

public class CFollowCamera : MonoBehaviour
{
    public Transform _target;
    public float _smooth;
    public Vector3 _offset;

    private void Start()
    {
        transform.position = _target.position + _offset;
    }
    private void LateUpdate()
    {
        if (_target == null)
            return;

        var destination = _target.position + _offset;
        // The lerp fraction is _smooth times frame time, so with _smooth 5 at 50 fps each frame
        // closes a tenth of the gap.
        transform.position = Vector3.Lerp(transform.position, destination, _smooth * Time.deltaTime);
    }
}
