/*
 * Draws the player's hearts each frame: GManager.LP sets how many are shown and the static health
 * how many are full, with health capped at LP.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public int hp;
    public int numOfHearts;
    public Image[] hearts;
    public Sprite fullHeart;
    public Sprite emptyHeart;
    public Image[] icons;

    public static int health = 8;

    // Start is called before the first frame update
    void Start()
    {
        // Every scene start refills health to LP; icons needs at least four entries, all hidden
        // here.
        health = GManager.instance.LP;
        icons[0].enabled = false;
        icons[1].enabled = false;
        icons[2].enabled = false;
        icons[3].enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "StageSelect")
        {
            health = GManager.instance.LP;
        }

        numOfHearts = GManager.instance.LP;

        // Additions from LifeUp or a checkpoint therefore never show past LP. With LP 4 and health
        // 2, hearts 0 and 1 are full, 2 and 3 empty, and any further hearts hidden.
        if(health > numOfHearts)
        {
            health = numOfHearts;
        }

        for (int i = 0; i < hearts.Length; i++)
        {

            if (i < health)
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = emptyHeart;
            }

            if (i < numOfHearts)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }

        }
    }
}
