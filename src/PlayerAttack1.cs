/*
 * On the X key, damages every collider on the whatIsEnemies layers within attackRange of attackPos
 * through its EnemyCtrl. It then blocks further attacks until startTimeBtwAttack seconds pass.
 */
using UnityEngine;
using UnityEngine.Rendering;

//放浪の退魔師として近接攻撃を行った時にあたったやつにダメージを与える処理
public class PlayerAttack1 : MonoBehaviour
{
    private float timeBtwAttack;
    public float startTimeBtwAttack;

    public Transform attackPos;
    public LayerMask whatIsEnemies; 
    public Animator anim;
    public float attackRange;
    public int damage;

    private void Update()
    {
        print("time" + timeBtwAttack.ToString());

        // The cooldown counts down only while positive, and a press made during it is ignored, not
        // queued; e.g. a startTimeBtwAttack of 0.5 allows one hit every half second.
        if(timeBtwAttack<=0)
        {
            if(Input.GetKeyDown("x"))
            {
                Collider2D[] enemiesToDamage = Physics2D.OverlapCircleAll(
                    attackPos.position, attackRange, whatIsEnemies);
                for(int i = 0; i<enemiesToDamage.Length;i++)
                {
                    enemiesToDamage[i].GetComponent<EnemyCtrl>().TakeDamage(damage);
                }
                timeBtwAttack = startTimeBtwAttack;
            } 
        }
        else
        {
            timeBtwAttack -= Time.deltaTime;
        }
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(attackPos.position, attackRange);
    }
}
