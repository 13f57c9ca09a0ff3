using UnityEngine;

public class Torel : MonoBehaviour
{
    public Transform Player;
    public bool Looking;
    public bool AttackingPlayer;

    public GameObject ShootEffect;
    public Transform BulletSpawn;
    
    public Player playerScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Looking)
        {
            transform.LookAt(Player);
            // Adds 180 degrees because the model faces backward relative to LookAt.
            transform.eulerAngles = transform.eulerAngles + new Vector3(0, 180, 0);
        }
    }

    public void Attack()
    {
        if (AttackingPlayer)
        {
            // Each shot follows 2 s after the previous call, until the player leaves the sensor.
            Invoke("Shoot", 2f);
        }
    }

    private void Shoot()
    {
        // Undoes the 180 degree turn so the shot effect spawns facing the player.
        transform.eulerAngles = transform.eulerAngles + new Vector3(0, 180, 0);
        Destroy(Instantiate(ShootEffect, transform.position, transform.rotation), 2f);
        // Damage is applied directly, without any hit check.
        playerScript.TakeDamage(10f);
        Attack();
    }
}
