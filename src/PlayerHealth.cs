/*
 * Drives the health-bar slider: setMaxHealth sets its range and fills it, while setPlayerHealth
 * moves only the value.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealth : MonoBehaviour
{
    public Slider slider;

    public void setMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
    }
    
    public void setPlayerHealth(int health)
    {
        slider.value = health;
    }
}
