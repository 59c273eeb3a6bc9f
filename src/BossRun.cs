/*
 * Animator state behaviour that walks the boss toward the player along x only, keeping its height,
 * at speed units per second. It calls Boss1.LookAtPlayer every frame and sets the "attack" trigger
 * once the player is within attackRange.
 */
using UnityEngine;

public class BossRun : StateMachineBehaviour
{
    public float speed = 2.5f;
    public float attackRange;

    private Transform player;
    private Rigidbody2D rb;
    private Boss1 boss;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // References are looked up again each time the state is entered.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        rb = animator.GetComponent<Rigidbody2D>();
        boss = animator.GetComponent<Boss1>();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        boss.LookAtPlayer();

        Vector2 target = new Vector2 (player.position.x, rb.position.y);

        Vector2 newPos = Vector2.MoveTowards(rb.position, target, speed * Time.deltaTime);

        rb.MovePosition(newPos);

        // The distance includes height, even though the movement ignores it.
        if(Vector2.Distance(player.position, rb.position) <= attackRange)
        {
            animator.SetTrigger("attack");
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Clears the trigger on exit so it does not carry into a later entry.
        animator.ResetTrigger("attack");
    }

}
