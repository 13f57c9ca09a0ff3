using UnityEngine;

public class ItemBox : MonoBehaviour
{
    /// <summary>
    /// Item id handed to the player; id 1 is the one that enables doors.
    /// </summary>
    public int Item = 1;
    /// <summary>
    /// Set once taken so re-entering the box hides the Take button.
    /// </summary>
    public bool ItemTaked;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
