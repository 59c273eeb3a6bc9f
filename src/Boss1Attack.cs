/*
 * Animator state behaviour that sets the "end" trigger on every update frame in which its own
 * jumpUp and IsGround fields are both true. It clears that trigger when the state exits. Those
 * fields are read here but never written. OnStateEnter matches three state names and does nothing
 * in any of them.
 */
using UnityEngine;

public class Boss1Attack : StateMachineBehaviour
{
    //数値入れ
    public float speed = 6.0f;
    public float jumpPower = 30.0f;
    public bool leftWard = true;
    public bool endAttack = true;

    //接地判定用
    public bool IsGround;
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask whatIsGround;

    //各パーツ
    public Rigidbody2D rb;
    public Animator anim;

    //フリップ判定用
    public bool isFliped;

    //必要攻撃判定
    public bool jumpStart;
    public bool jumpUp;
    public bool tyakuti;
    public bool humituke;

    //大ジャンプに必要な要素
    private Vector3 playerPos;
    private Vector3 enemyPos;
    private float distance;

    //繰り返し使用したい
    public AudioClip endSE;

    //止まり時間
    public float jumpCount;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (stateInfo.IsName("jump"))
        {

        }

        else if (stateInfo.IsName("humituke"))
        {

        }

        else if (stateInfo.IsName("landing"))
        {

        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (jumpUp && IsGround )
        {
            // The trigger stays set until a transition consumes it or it is reset.
            animator.SetTrigger("end");
        }

        
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Resetting on exit keeps a leftover trigger from firing a transition in a later state.
        animator.ResetTrigger("end");
    }

}
