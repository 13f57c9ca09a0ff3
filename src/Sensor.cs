using UnityEngine;

public class Sensor : MonoBehaviour
{
    public Torel Torel;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Matches by object name, so the player object must be named exactly Player.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            Torel.AttackingPlayer = true;
            Torel.Looking = true;
            // Starts the shooting loop, which continues while AttackingPlayer stays true.
            Torel.Attack();

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            Torel.AttackingPlayer = false;
            Torel.Looking = false;
            Torel.CancelInvoke("Shoot");
        }
    }
}
