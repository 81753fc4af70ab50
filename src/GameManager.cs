using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager _instance;
    public static bool sendAlert;
    public GameObject mainHelicopter;
    public GameObject _hud;

    void Start()
    {
        _instance = this;
        // A new level starts with its enemies unaware.
        sendAlert = false;
    }
}
