using UnityEngine;

/// <summary>
/// Keeps the camera at player position plus offset each frame.
/// </summary>
public class Camer : MonoBehaviour
{
    public Vector3 offset;
    public Transform player;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows by a fixed world-space offset; the camera never rotates with the player.
        transform.position = player.transform.position +offset;
    }
}
