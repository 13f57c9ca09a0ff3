using UnityEngine;

public class ObstacleCollider : MonoBehaviour
{
    public Player player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "laser")
        {
            // Each entry into a laser trigger costs 25 of the player's 100 health.
            player.TakeDamage(25f);
        }
    }
}
