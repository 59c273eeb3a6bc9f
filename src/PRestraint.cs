/*
 * Handles the player being held. OnRestraint hides the sprite, makes the player invincible and
 * immobile, costs one health and sets the escape gauge to 50, and each key press in Update adds to
 * it. Reaching maxGauge with health left, or with Restart.hujimi at least 1, calls OnRelease,
 * which launches the player upward and starts the AboutMissing blink before restoring the "Player"
 * tag and layer. With zero health and no hujimi, OnKosoku waits for a key before reloading the
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PRestraint : MonoBehaviour
{
    public BoxCollider2D bc;
    public Rigidbody2D rb;
    public Animator anim;
    public SpriteRenderer sr;
    public ParticleSystem footSteps;

    ParticleSystem.EmissionModule footEmission;

    public float rcount;
    public float grascalle = 4;
    public float upspeed;
    public float maxGauge = 100.0f;

    public bool restraint;
    public bool aboutMissing;
    
    public CameraShake shake;

    public EscapeGauge eg;
    public GameObject escapeGauge;

    public SceneFader sceneFader;
    
    public bool finish;
    public float fadeCount;
    public float fadeCount2 = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        footEmission = footSteps.emission;
        eg.SetMaxGauge(rcount);
        rcount = maxGauge;
        eg.SetMaxGauge(maxGauge);
    }

    // Update is called once per frame
    void Update()
    {
        if (aboutMissing) print("nchviorawei");
        if (restraint)
        {
            //土煙をだすのをやめる
            footEmission.rateOverTime = 0;
        }
        if (rcount < 0)
        {
            rcount = 0;
        }

        if (restraint)
        {
            if (Restart.hujimi <= 0)
            {
                escapeGauge.SetActive(true);
            }
            // A press counts only while timeScale is at least 1, and any held mouse button blocks
            // it.
            if (Time.timeScale >= 1.0f && Input.anyKeyDown && !Input.GetMouseButton(0) 
                && !Input.GetMouseButton(1) && !Input.GetMouseButton(2))
            {
                if (Restart.hujimi >= 1)
                {
                    RCount(1000.0f);
                }
                else if (Restart.hujimi <= 0)
                {
                    // Starting from 50, five presses of 10 reach the default maxGauge of 100; with
                    // hujimi, a single press of 1000 is enough.
                    RCount(10.0f);
                }
            }

            //脱出成功
            //拘束度が最大値ならばかつ呪符所持かつ体力が0より大きい場合も脱出
            if (rcount >= maxGauge && (PlayerHealth.health > 0 && Restart.hujimi <= 0 ||
                Restart.hujimi >= 1))
            {
                // Set before OnRelease and cleared by AboutMissing after its first 0.1 s wait.
                aboutMissing = true;
                Reference.refe.pc.canMove = true;
                Reference.refe.pc.isInvincible = false;
                escapeGauge.SetActive(false);
                OnRelease();
            }
            //脱出失敗
            else if (PlayerHealth.health <= 0 && Restart.hujimi <= 0)
            {
                // This branch runs every frame while it holds, so the fade check in OnKosoku
                // repeats until fadeCount, which grows once finish is set, reaches fadeCount2 and
                // a key is held.
                OnKosoku();
            }
        }

        if (finish)
        {
            fadeCount += Time.deltaTime;
        }
    }

    //拘束度を減らす処理
    public void RCount(float rdamage)
    {
        rcount += rdamage;
        eg.SetGauge (rcount);
    }

    //物質透過人間に接触したときの処理
    public void OnRestraint()
    {
        // Returns early while the player is already invincible, so a second contact during a hold
        // or during the post-escape blink does nothing.
        if (Reference.refe.pc.isInvincible)
        {
            return;
        }

        Reference.refe.pc.isInvincible = true;
        Reference.refe.pc.canMove = false;

        restraint = true;
        tag = "Hosyoku"; //当たり判定を復元させるためにタグを変更
        gameObject.layer = LayerMask.NameToLayer("Muteki"); //周囲に当たり判定判定を出さないためにレイヤーを変更
        shake.ZoomIn();
        PlayerHealth.health -= 1;
        sr.enabled = false;
        eg.SetGauge(50);
        rcount = 50.0f;
    }

    //物質透過人間から脱出したときの処理
    public void OnRelease()
    {
        restraint = false; //拘束OFF
        tag = "Muteki"; //当たり判定を消す
        escapeGauge.SetActive(false); 
        shake.ZoomOut();
        gameObject.layer = LayerMask.NameToLayer("Muteki");

        if(PlayerHealth.health <= 0 && Restart.hujimi <= 0) //体力が0、呪符所持数が0のとき
        {
            Reference.refe.pc.OnDead();
        }
        else //脱出成功時
        {
            // Restores gravity to grascalle (default 4) and applies upspeed so the player pops up
            // out of the hold.
            rb.gravityScale = grascalle;
            rb.velocity = new Vector2(rb.velocity.x, upspeed);
            StartCoroutine("AboutMissing"); //脱出処理終了
        }
    }

    //脱出成功時の処理
    IEnumerator AboutMissing()
    {
        Reference.refe.pc.isInvincible = true;
        sr.enabled = true;
        sr.color = new Color(1, 0, 0, 0.5f);
        Reference.refe.pc.canMove = false;
        
        //脱出成功時当たり判定を復元する処理
        yield return new WaitForSeconds(0.1f);
        aboutMissing = false;
        Reference.refe.pc.canMove = true;
        sr.color = new Color(1.0f, 1.0f, 1.0f, 1); //アルファ値を元に戻す
        // Ten hide/show cycles of 0.05 s each blink the sprite for about 1 second before
        // collisions return.
        for (int i = 0; i < 10; i++)
        {
            sr.enabled = false;
            yield return new WaitForSeconds(0.05f);
            sr.enabled = true;
            yield return new WaitForSeconds(0.05f);
        }

        // Only after the blink are the "Player" tag and layer restored and invincibility cleared.
        tag = "Player";
        gameObject.layer = LayerMask.NameToLayer("Player");
        Reference.refe.pc.isInvincible = false;
    }

    //脱出失敗時の処理
    public void OnKosoku() 
    {
        escapeGauge.SetActive(false);
        finish = true;
        //はじめのステージへ行く
        if (fadeCount >= fadeCount2 && Input.anyKey && !Input.GetMouseButton(0)
            && !Input.GetMouseButton(1) && !Input.GetMouseButton(2))
        {
            sceneFader.FadeTo(SceneManager.GetActiveScene().name);
        }
    }
}
