/*
 * Shoot plays the AudioSource on the same GameObject, and nothing more.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    public void Shoot()
    {
        GetComponent<AudioSource>().Play();
    }
}
