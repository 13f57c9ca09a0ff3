using UnityEngine;

public class Laser : MonoBehaviour
{
    public GameObject LaserObject;
    public Player player;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("EnableLaser", 1f);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Enable and disable schedule each other, giving an endless 1.5 s on, 1.5 s off cycle after
    /// the first 1 s.
    /// </summary>
    public void EnableLaser()
    {
        LaserObject.SetActive(true);
        Invoke("DisableLaser", 1.5f);
    }

    public void DisableLaser()
    {
        LaserObject.SetActive(false);
        Invoke("EnableLaser", 1.5f);
    }
}
