/*
 * Keeps the player's health in the static currentHealth, which survives scene loads and is also
 * changed by other scripts. It shows that value on the PlayerHealth slider and loads scene 2 once
 * health is zero or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class CharacterHealth : MonoBehaviour
{
    public PlayerHealth playerHealth;
    public int maxHealth = 4;
    public static int currentHealth;
   
    void Start()
    {
        playerHealth.setMaxHealth(maxHealth);
        playerHealth.setPlayerHealth(currentHealth); //sets display of player health

    }

    void Update()
    {
        if(currentHealth <= 0) //player dies
        {
            SceneManager.LoadScene(2);
        }
    }

    public void Hit(int damage) // getting hit by something
    {
        currentHealth -= damage;
        playerHealth.setPlayerHealth(currentHealth);
    }

}
