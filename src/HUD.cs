/*
 * Holds player health, 10 by default. Each HurtPlayer subtracts the damage and flashes the
 * splatter image to full alpha, then fades it out over a second. It loads LevelFailed once health
 * is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
    public static HUD _instance;
    public GameObject bloodSplatter;
    public int health = 10;

    void Start()
    {
        _instance = this;
        bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0, 0, false);
    }

    public void HurtPlayer(int damage)
    {
        health -= damage;
        Image splatter = bloodSplatter.GetComponent<Image>();
        splatter.CrossFadeAlpha(1, 0, false);
        splatter.CrossFadeAlpha(0, 1f, false);
        if (health <= 0)
        {
            SceneManager.LoadScene("LevelFailed");
        }
    }
}
