/*
 * Drives the pause menu: PauseGame hides the HUD, disables the helicopter's RotationController,
 * shows the pause page and freezes time, and ClosePause undoes those steps. LoadHome and
 * LoadLoadedLevel go through the Loading scene, which reads its target scene name from the static
 * Loading.nextlevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public GameObject pausePage;
    // Start is called before the first frame update
    void Start()
    {
        pausePage.SetActive(false);
    }

   public void PauseGame()
    {
        GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController>().enabled = false;
        GameManager._instance._hud.SetActive(false);
        pausePage.SetActive(true);
        // A timeScale of 0 halts time-scaled updates and physics, so each method below sets it
        // back to 1 before the game resumes or a scene loads.
        Time.timeScale = 0;
        Constant.instance.changeState(Constant.GameStates.IS_PAUSED);
    }
    public void LoadHome()
    {
        Time.timeScale = 1;
        Loading.nextlevel = "Menu";
        SceneManager.LoadScene("Loading");
    }
    public void LoadLoadedLevel()
    {
        Time.timeScale = 1;
        print("l level name " + SceneManager.GetActiveScene().name);
        Loading.nextlevel = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Loading");
    }
   public void ClosePause()
    {
       Time.timeScale = 1;
        pausePage.SetActive(false);
        GameManager._instance._hud.SetActive(true);
        // Fades the blood overlay to alpha 0 within 0.01 seconds, so it is not visible when the
        // HUD returns.
        GameManager._instance._hud.GetComponent<HUD>().bloodSplatter.GetComponent<Image>().CrossFadeAlpha(0, 0.01f, false);
        GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController>().enabled = true;

    }
}
