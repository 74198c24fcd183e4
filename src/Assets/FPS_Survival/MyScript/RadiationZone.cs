/*
 * Damages the player every slowRepeatRate seconds while they are inside this trigger and the
 * glasses object is inactive. The damage falls off with squared distance from the zone's position,
 * and a green screen overlay marks entry.
 */
using UnityEngine;

public class RadiationZone : MonoBehaviour
{
    public bool isPlayerInZone;
    public float distanceSqr;
    public float damage;
    public GameObject greenScreen;

    public float slowRepeatRate = 1.0f;
    public float mult = 1.0f;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SlowUpdate()
    {
        if (Time.timeScale > 0 && isPlayerInZone && !GameController.Instance.glasses.activeInHierarchy)
        {
            // Squared distance is floored at 1, so damage never exceeds mult. With mult 1, a
            // player 3 units away takes 1/9 ≈ 0.11, and one closer than 1 unit takes 1.
            distanceSqr = Vector3.SqrMagnitude(transform.position - GameController.Instance.playerTrf.position);

            if (distanceSqr < 1)
            {
                distanceSqr = 1.0f;
            }

            damage = mult / distanceSqr;

            GameController.Instance.playerData.ChangeHealth(-damage);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            isPlayerInZone = true;

            // The overlay appears only if the glasses were off on entry, yet exit always hides it.
            if (!GameController.Instance.glasses.activeInHierarchy)
            {
                if (greenScreen != null)
                {
                    greenScreen.SetActive(true);
                }
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            isPlayerInZone = false;

            if (greenScreen != null)
            {
                greenScreen.SetActive(false);
            }
        }
    }
}
