/*
 * Each frame the player turns toward the ground point under the mouse and handles firing, while
 * physics steps move it from the keyboard axes. Holding the left button shows the fire effect and
 * asks the scene's BulletGenerator for bullets at a timed rate.
 */
using UnityEngine;

public class PlayerMoveController : MonoBehaviour
{
    public float moveSpeed;
    Vector3 moveInput;
    private Animator animator;
    private Camera viewCamera;
    private BulletGenerator bulletGenerator;

    private float fixedShootDelay;
    public float shootDelaySpeed;

    public GameObject fireEffect;

    void Start()
    {
        animator = GetComponent<Animator>();
        viewCamera = Camera.main;
        // Requires an object named BulletGenerator carrying that component in the scene.
        bulletGenerator = GameObject.Find("BulletGenerator").GetComponent<BulletGenerator>();
    }

    void InputSightFollowing()
    {
        Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
        // The ray is tested against a horizontal plane through the world origin; if it runs
        // parallel or away, the player does not turn.
        Plane ground = new Plane(Vector3.up, Vector3.zero);

        float rayLength;
        if (ground.Raycast(ray, out rayLength))
        {
            Vector3 lookPoint = ray.GetPoint(rayLength);
            LookAt(lookPoint);
        }
    }

    void InputMove()
    {
        var inputX = Input.GetAxisRaw("Horizontal");
        var inputZ = Input.GetAxisRaw("Vertical");

        moveInput = new Vector3(inputX, 0, inputZ);
        // Normalizing keeps diagonal movement at the same speed as straight movement.
        var moveVelocity = moveInput.normalized * moveSpeed;
        transform.position += moveVelocity * Time.fixedDeltaTime;


        if (inputX != 0 || inputZ != 0)
        {
            animator.Play("Run");

        }

    }
    public void Shoot()
    {
        if (Input.GetMouseButton(0))
        {
            fireEffect.SetActive(true);

            animator.Play("SpeedyFire");

            // Accumulates held time; with shootDelaySpeed 0.1, a bullet fires once more than 0.1 s
            // has built up, and then the counter resets.
            fixedShootDelay += Time.deltaTime;
            if (fixedShootDelay > shootDelaySpeed)
            {
                bulletGenerator.generateBullet();
                fixedShootDelay = 0;
            }
        }
        else {
            fireEffect.SetActive(false);
        }
    }

    public void LookAt(Vector3 lookPoint)
    {
        // Uses the player's own height so the turn stays horizontal.
        Vector3 heightCorrectedPoint = new Vector3(lookPoint.x, transform.position.y, lookPoint.z);
        transform.LookAt(heightCorrectedPoint);
    }


    void Update()
    {
        InputSightFollowing();
        Shoot();
    }

    private void FixedUpdate()
    {
        InputMove();
    }
}
