/*
 * Shop buttons spend the static PlayerStats.currency on upgrades that live in other classes'
 * static fields. Damage costs 20, one extra max ammo costs 15 and one health point costs 25, and
 * each purchase adds 10 score. A purchase does nothing when there is not enough currency. advance
 * raises the floor number and reloads scene 1.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ShopButtons : MonoBehaviour
{
    public TMP_Text currencyNow;
    void Start()
    {
        currencyNow.text = "Current currency available:" + PlayerStats.currency.ToString(); // canvas of remaining currency
    }
    public void damageUp()
    {
        if (PlayerStats.currency >= 20)
        {
            Shooting.bulletDamage += 1; // increases bulletdamage
            PlayerStats.score += 10;
            PlayerStats.currency -= 20;
            currencyNow.text = "Current currency available:" + PlayerStats.currency.ToString();
        }
    }
    public void ammoSizeUp()
    {
        if (PlayerStats.currency >= 15)
        {
            Shooting.maxAmmo += 1; // increases ammo
            PlayerStats.score += 10;
            PlayerStats.currency -= 15;
            currencyNow.text = "Current currency available:" + PlayerStats.currency.ToString();
        }
    }
    public void health()
    {
        // Health cannot be bought past 4, the same as the default maxHealth in CharacterHealth.
        if (CharacterHealth.currentHealth < 4 && PlayerStats.currency >= 25)
        {
            CharacterHealth.currentHealth += 1; //increases health
            PlayerStats.currency -= 25;
            PlayerStats.score += 10;
            currencyNow.text = "Current currency available:" + PlayerStats.currency.ToString();
        }
    }

    public void advance() // advances to next floor
    {
        PlayerStats.floorNumber += 1;
        SceneManager.LoadScene(1);
    }
}
