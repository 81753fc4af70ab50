/*
 * An enemy that fires once at Start. After GameManager.sendAlert first becomes true, it runs an
 * endless cycle of three shots, each followed half a second later by a view kick on the main
 * helicopter. isAlert lets the cycle start only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class ShipTank : MonoBehaviour
{
    bool isAlert;
    bool isActive;

    int randomShootTime;

    // Use this for initialization
    void Start()
    {
        isAlert = false;
        GetComponentInChildren<EnemyShoot>().Shoot();
    }

    // Update is called once per frame
    void Update()
    {

        if (GameManager.sendAlert && !isAlert)
        {
            isAlert = true;
            StartCoroutine("CheckAnimations");

        }

    }

    IEnumerator CheckAnimations()
    {

        yield return new WaitForSeconds(1);
        GetComponentInChildren<EnemyShoot>().Shoot();
        Invoke("ShakeScreen", 0.5f);
        // Integer Random.Range excludes the max, so each wait is 4 to 7 seconds.
        randomShootTime = UnityEngine.Random.Range(4, 8);
        yield return new WaitForSeconds(randomShootTime);
        GetComponentInChildren<EnemyShoot>().Shoot();
        Invoke("ShakeScreen", 0.5f);
        randomShootTime = UnityEngine.Random.Range(4, 8);
        // The player takes 1 damage once per cycle, after the second shot.
        HUD._instance.HurtPlayer(1);
        yield return new WaitForSeconds(randomShootTime);
        GetComponentInChildren<EnemyShoot>().Shoot();
        Invoke("ShakeScreen", 0.5f);
        randomShootTime = UnityEngine.Random.Range(4, 8);
        yield return new WaitForSeconds(randomShootTime);
        // Restarting by name loops the cycle, which lasts 1 plus three 4 to 7 second waits, or 13
        // to 22 seconds.
        StopCoroutine("CheckAnimations");
        StartCoroutine("CheckAnimations");
    }

    // A kick to the view that decays each frame.
    void ShakeScreen()
    {
        // Adds 5 degrees of pitch that RotationController then eases away.
        GameManager._instance.mainHelicopter.GetComponentInChildren<RotationController>().Stun(5f);
    }
}
