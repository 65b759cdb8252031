/*
 * Moves the bullet forward each frame and destroys it two seconds later.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float speed;
        void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        Destroy(gameObject, 2.0f);
    }
}
