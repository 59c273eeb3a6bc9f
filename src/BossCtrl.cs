/*
 * Handles the boss taking damage and dying. Each trigger hit tagged "PlayerBullet" takes one from
 * the shared BossHealth.health. At zero or below, Bakuhatu runs: 25 small explosions 0.1 s apart
 * with the sprite tinted translucent red, then a camera shake, 100 score, a large explosion, a key
 * drop, the BGM fade object, and destruction of the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossCtrl : MonoBehaviour
{
    public SpriteRenderer sr;

    public GameObject bakuha1, bakuha2;

    public AudioClip todomeSE, zuzaSE, bakuhaSE;

    public GameObject key;

    public GameObject BGMfadeout;

    private CameraShake shake;

    void Start()
    {
        shake = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<CameraShake>();

    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The "Dead" tag is set as soon as Bakuhatu starts. It stops later hits from lowering
        // health or starting the sequence again.
        if (tag != "Dead")
        {
            if (collision.CompareTag("PlayerBullet"))
            {
                BossHealth.health -= 1;
            }

            else if (collision.CompareTag("Player"))
            {
                return;
            }

            // Any trigger not tagged "Player" reaches this check, not only bullets.
            if (BossHealth.health <= 0)
            {
                BossDead();
            }
        }
    }

    public void BossDead()
    {
        StartCoroutine("Bakuhatu");
    }

    IEnumerator Bakuhatu()
    {

        GManager.instance.PlaySE(todomeSE);
        GManager.instance.PlaySE(zuzaSE);
        for (int i = 0; i < 25; i++)
        {
            tag = "Dead";
            sr.color = new Color(1, 0, 0, 0.5f);

            Vector2 pos = transform.position;

            // The offsets fall between -3 and 3 on each axis, with y lowered by 1 more. The loop
            // lasts about 2.5 s.
            float x = Random.Range(-3.0f, 3.0f);
            float y = Random.Range(-3.0f, 3.0f);

            Instantiate(bakuha1, new Vector3(pos.x + x, pos.y + y - 1, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.1f);
        }

        shake.CamShake();

        Score.scoreR += 100;

        GManager.instance.PlaySE(bakuhaSE);

        Instantiate(bakuha2, transform.position, Quaternion.identity);
        Instantiate(key, transform.position, Quaternion.identity);
        BGMfadeout.SetActive(true);

        Destroy(gameObject);
    }
}
