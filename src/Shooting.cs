using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Shooting : MonoBehaviour
{
    public Transform Projectile;
    public GameObject bulletPrefab;
    public float forceBullet = 10f;
    /// <summary>
    /// Static so shop upgrades carry across floors; PlayGame does not reset it.
    /// </summary>
    public static int bulletDamage = 1; // statics so that it can be modified in shop, but not reset elsewhere

    public static int maxAmmo;
    public int ammo;
    private float waitTime;

    public TMP_Text ammoUI;

    bool reloading;
    void Start()
    {
        ammo = maxAmmo;
        ammoUI.text = ammo.ToString() + "/" + maxAmmo.ToString(); // canvas ammo
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.F)) // limiter for ammo in order to reload, also checks no in between reloads bullets are created
        {
            if (ammo > 0 && !reloading)
            {
                fireBullet();
                ammo--;
                ammoUI.text = ammo.ToString() + "/" + maxAmmo.ToString();

            }
        }

        // Reload can be started at any time but mid-reload, so only one two-second timer runs.
        if (Input.GetKeyDown(KeyCode.R) && !reloading)
        {
            reloading = true;
            StartCoroutine(reload(maxAmmo));
        }
    }

    private void fireBullet()
    {
        GameObject bullet = Instantiate(bulletPrefab, Projectile.position, Projectile.rotation); // creates a physicalized bullet based on prefab
        bullet.GetComponent<Rigidbody2D>().AddForce(Projectile.up * forceBullet, ForceMode2D.Impulse);
    }

    /// <summary>
    /// The parameter is read when reload begins, so a maxAmmo change during the wait is not used.
    /// </summary>
    IEnumerator reload(int maxAmmo)
    {
        ammoUI.text = "Reloading";
        yield return new WaitForSeconds(2); // can't shoot in this interval
        ammo = maxAmmo; // refills
        ammoUI.text = ammo.ToString() + "/" + maxAmmo.ToString();
        reloading = false;
    }
}
