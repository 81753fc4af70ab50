/*
 * On Start, loads the scene named by the static nextlevel, which is set beforehand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public static string nextlevel;

    void Start()
    {
        SceneManager.LoadScene(nextlevel);
    }
}
