/*
 * Tracks whether the player is inside this fire's trigger and copies that into GameController's
 * fireInRange, canKindleFire, canCook and cook button. Cooking follows whether the script is
 * enabled, so a fire entered while disabled becomes cookable only when OnEnable runs with the
 * player still in range.
 */
using UnityEngine;

public class FireLightScript : MonoBehaviour
{
    void OnEnable()
    {
        if (GameController.Instance.fireInRange == this)
        {
            GameController.Instance.canCook = true;
            GameController.Instance.CookButton.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameController.Instance.fireInRange = this;
            GameController.Instance.canKindleFire = true;
            GameController.Instance.canCook = enabled;
            GameController.Instance.CookButton.SetActive(enabled);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only the fire recorded as current clears the state, so leaving another overlapping fire
        // leaves it alone.
        if (other.CompareTag("Player") && GameController.Instance.fireInRange == this)
        {
            GameController.Instance.fireInRange = null;
            GameController.Instance.canKindleFire = false;
            GameController.Instance.canCook = false;
            GameController.Instance.CookButton.SetActive(false);
        }
    }
}
