/*
 * A trigger sensor that shows or hides interaction buttons as it meets "Box" and "door" triggers,
 * and runs the two button actions. Entering a box plays its open animation, keeps its ItemBox in
 * BoxScript, and shows the take button unless the item is already taken. TakeItem depends on that
 * earlier box entry, since it reads BoxScript. The door button appears only while the player's
 * Inventory equals 1, and openDoor uses up that item by resetting Inventory to 0.
 */
using UnityEngine;

public class ItemsSensor : MonoBehaviour
{
    private Animator box;
    private ItemBox BoxScript;
    public GameObject TakeButton;
    public Player player;
    public GameObject OpenDoorButton;
    public Animator door;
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
        if (other.gameObject.tag == "door")
        {
            if (player.Inventory == 1)
            {
                OpenDoorButton.SetActive(true);
            }
        }

        if (other.gameObject.tag == "Box")
        {
            box = other.GetComponent<Animator>();
            box.Play("BOX");
            // Kept in a field so TakeItem, run later from the button, can reach the box last
            // entered.
            BoxScript = other.GetComponent<ItemBox>();
            if (BoxScript.ItemTaked == false)
            {
                TakeButton.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Box")
        {
            box = other.GetComponent<Animator>();
            box.Play("BOXClose");
            TakeButton.SetActive(false);
        }
        if (other.gameObject.tag == "door")
        {
            OpenDoorButton.SetActive(false);
        }
    }

    public void TakeItem()
    {
        TakeButton.SetActive(false);
        // Player.GetItem overwrites Inventory with this id, so an item id of 1 is what unlocks the
        // door check.
        player.GetItem(BoxScript.Item);
        BoxScript.ItemTaked = true;
    }

    public void openDoor()
    {
        door.Play("DoorOpen");
        player.Inventory = 0;
        OpenDoorButton.SetActive(false); 
    }
    
}
