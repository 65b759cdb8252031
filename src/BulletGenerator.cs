/*
 * Spawns a copy of the bullet prefab at the muzzle's position and facing.
 */
using UnityEngine;

public class BulletGenerator : MonoBehaviour
{
    public Transform muzzle;
    public GameObject bullet;
    
    public void generateBullet()
    {
        Instantiate(bullet, muzzle.position, muzzle.rotation);
    }

}
