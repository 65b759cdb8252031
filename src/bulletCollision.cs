/*
 * When a bullet enters a trigger tagged Monster, it deals 10 damage, spawns an impact effect and
 * is destroyed; a Background hit only destroys the bullet.
 */
using UnityEngine;

public class bulletCollision : MonoBehaviour
{
    private Animator animator;
    public GameObject fireEffect;
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.tag == "Monster")
        {
            Debug.Log("몬스터가 총에 맞음");
            collision.GetComponent<CMonsterController>().Damage(10);
            Instantiate(fireEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "Background")
        {
            Destroy(gameObject);
        }

    }
}
