using UnityEngine;

public class Portal : MonoBehaviour
{
    public PlayerController playerController;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only colliders tagged Player trigger the win; playerController must be assigned, or entering
    /// throws.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Player"))
        {
            playerController.Win();
        }
    }
}
