/*
 * Drives one monster. Within 4 units of the player it faces them, attacking under 2 units and
 * advancing otherwise, and farther away it wanders between random points. Damage lowers hp, and
 * when hp reaches zero the monster plays its death animation, spawns an explosion and is
 * destroyed. Update stops chasing once hp is spent.
 */
using UnityEngine;

public class CMonsterController : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all monsters and only the first to start looks up the tagged
    /// player.
    /// </summary>
    static GameObject player;
    private Animator animator;

    public GameObject explosion;

    private Vector3 movePosition;
    public float moveSpeed;
    public float attackRange;
    private bool isPos;

    public int hp;

    void Start()
    {
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        animator = GetComponent<Animator>();
    }

    private void ChaseTarget()
    {
        var dist = player.transform.position - transform.position;

        if (dist.magnitude < 4)
        {
            transform.LookAt(player.transform.position);

            if (dist.magnitude < 2)
            {
                animator.Play("Attack");
            }
                
            else 
            {
                transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
                animator.Play("Move");
            }
        }
        else if (isPos)
        {
            transform.LookAt(movePosition);
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
            animator.Play("Move");

            // Coming within 0.3 units counts as arrival, so the next frame picks a fresh point.
            if ((movePosition - transform.position).magnitude < 0.3f)
                isPos = false;
        }
        else
        {
            // Picks a point up to 3 units away on x and z at the current height, e.g. from (1,0,1)
            // with offsets 2.5 and -1.2 the target becomes (3.5,0,-0.2).
            var randomX = Random.Range(-3f, 3f);
            var randomZ = Random.Range(-3f, 3f);
            movePosition = new Vector3(transform.position.x + randomX, transform.position.y, transform.position.z + randomZ);

            isPos = true;
        }
    }
    void Update()
    {
        if (hp > 0) ChaseTarget();
    }

    public void Damage(int damage)
    {
        // Ignores hits after death so the death sequence runs only once.
        if (hp <= 0) return;
        hp -= damage;
        animator.Play("Damage");
        Debug.Log("monster_hp_rest: " + hp);

        if (hp <= 0)
        {
            Debug.Log("사망");
            animator.Play("Die");
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject, 0.5f);
        }
    }
}
