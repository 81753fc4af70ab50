/*
 * Maps the Escape key to a back action chosen by the active scene's name. Update polls Navigate
 * every frame. The menu either asks before quitting or exits through Constant, depending on the
 * channel. Store and Settings return to the scene held in MainMenu.currentSceneLoaded. Level and
 * gun selection close an open popup before going back, and result scenes return to level
 * selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigateBack : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Polled every frame because GetKeyDown is true only on the frame the key goes down.
        Navigate();
	}

	void Navigate(){

		if (Input.GetKeyDown(KeyCode.Escape))
		{
            print(SceneManager.GetActiveScene().name);

            // Only these two spellings count as the menu.
            if (SceneManager.GetActiveScene().name == "Menu" || SceneManager.GetActiveScene().name == "menu")
            {
                // For "none" or "overseas" a QuitPage in the scene asks to confirm; any other
                // channel exits at once.
                if (Constant.instance.getChannel().Equals("none") || Constant.instance.getChannel().Equals("overseas"))
                {   
                    FindObjectOfType<QuitPage>().CheckQuit();
                    print("check");
                }
                else
                {

                    Constant.instance.exit();
                }
            }

            if (SceneManager.GetActiveScene().name == "Store" || SceneManager.GetActiveScene().name == "Settings")
            {
                SceneManager.LoadScene(MainMenu.currentSceneLoaded);
            }

            if (SceneManager.GetActiveScene().name == "LevelSelection")
            {
                // Each press handles one layer: it closes the refill popup, else claims the
                // tutorial reward, and changes scene only when neither is showing.
                if (RefillEnergyPopUp.refillPopUpIsShowing)
                {
                    RefillEnergyPopUp._instance.ClosePopUp();
                }
                else if (TutorialCompleteClaim.claimPopUpIshowing)
                {
                    TutorialCompleteClaim._instance.ClaimReward();
                }
                else
                {
                    SceneManager.LoadScene("Menu");    
                }
            }

            if (SceneManager.GetActiveScene().name == "GunSelection")
            {

                // Same layering as level selection, but backing out lands on LevelSelection.
                if (RefillEnergyPopUp.refillPopUpIsShowing)
                {
                    RefillEnergyPopUp._instance.ClosePopUp();
                }
                else if (TutorialCompleteClaim.claimPopUpIshowing)
                {
                    TutorialCompleteClaim._instance.ClaimReward();
                }
                else
                {
                    SceneManager.LoadScene("LevelSelection");
                }
                
            }
            if (SceneManager.GetActiveScene().name == "LevelCompleted" || SceneManager.GetActiveScene().name == "LevelFailed")
            {
                SceneManager.LoadScene("LevelSelection");
            }
        }

    }
}
