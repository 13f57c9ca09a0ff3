/*
 * Drives the player character: keyboard movement, item count labels, health, the attack cooldown,
 * sprinting, and reactions to tagged triggers. Each frame it moves along world axes, refreshes
 * both "/ 3" labels, hides the barrier once three items are held, and maps health to the slider.
 * Timed steps are chained with Invoke: Sprint ends after 1 s and its button returns 5 s later, and
 * Reload follows each attack press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Player : MonoBehaviour
{
    public float speed = 6f;
    public float health = 100f;
    private Animator anim;
    public bool Reloaded = true;
    public int Inventory;
    public int TotalItems;
    public Text ItemsText;
    public TextMeshPro NotEnoughItems;

    public Button SprintB;

    public Camer Camera;
    
    public GameObject MatrixObjects;
    
    public GameObject Errors1;

    public LevelLoader LevelLoader;

    public int SavedScene;

    public int scene;

    public Slider hp;

    public GameObject PickUpEffect;

    public GameObject Barrier;
    
    // Start is called before the first frame update
    public void Start()
{
    anim = GetComponent<Animator>();
    anim.SetBool("Attacking", false);
}

// Update is called once per frame
private void Update()
{
    //MOVEMENT
    if (Input.GetKey(KeyCode.W))
    {
        // Moves along world axes, not the facing direction; two held keys add, so diagonal
        // movement is faster.
        transform.position += Vector3.forward * speed * Time.deltaTime;
    }
    if (Input.GetKey(KeyCode.A))
    {
        transform.position += -Vector3.right * speed * Time.deltaTime;
    }
    if (Input.GetKey(KeyCode.S))
    {
        transform.position += -Vector3.forward * speed * Time.deltaTime;
    }
    if (Input.GetKey(KeyCode.D))
    {
        transform.position += Vector3.right * speed * Time.deltaTime;
    }

    ItemsText.text = TotalItems + " / 3";
    NotEnoughItems.text = TotalItems + " / 3";
    
    if (TotalItems == 3)
    {
        Barrier.SetActive(false);
    }

    if (Input.GetButtonDown("Fire1"))
    {
        Attack();
    }
    
    //HealthBar
    hp.value = health / 100f;
}

public void Attack()
{
    if (Reloaded)
    {
        anim.Play("Attack");
        Reloaded = false;
    }
    
    // Queued on every press, even during cooldown, so Reloaded returns 1.66 s after the earliest
    // pending call.
    Invoke("Reload", 1.66f);
    
}

public void Reload()
{
    Reloaded = true;
}

public void TakeDamage(float Damage)
{
    // Not clamped; four 25-point laser hits take 100 to 0 and trigger Die.
    health = health - Damage; 
    if (health <= 0)
    {
        Die();
    }
}

public void GetItem(int itemID)
{
    // Holds a single item id that replaces the previous one rather than adding to it.
    Inventory = itemID;
}

private void OnTriggerEnter(Collider other)
{
    if (other.gameObject.tag == "portal")
    {
        int Scene = SceneManager.GetActiveScene().buildIndex;
        // Moves on to the next scene in build order through the loading screen.
        LevelLoader.LoadLevel(Scene + 1);
    }
    if (other.gameObject.tag == "Item")
    {
        Destroy(other.gameObject);
        TotalItems ++;
        ErrorUpdater();
    }
    if (other.gameObject.tag == "void")
    {
        // Removes the Camer component so the view stops following the player during the fall
        // before Die runs.
        Destroy(Camera);
        Invoke("Die", 1f);
    }

    if (other.gameObject.name == "Matrix")
    {
        Destroy(other.gameObject);
        Destroy(MatrixObjects);
        // Destroy runs at the end of the frame, so the destroyed object's transform can still be
        // read here.
        Transform itemTransform = other.gameObject.GetComponent<Transform>();
        Destroy(Instantiate(PickUpEffect, itemTransform.position ,itemTransform.rotation), 1f );
    }
}

public void ErrorUpdater()
{
    if (TotalItems == 1)
    {
        Destroy(Errors1);
    }
}

public void Die()
{
    // Every death loads build index 1.
    SceneManager.LoadScene(1);
}

public void Sprint()
{
    speed = 8f;
    SprintB.interactable = false;
    Invoke("CancelSprint", 1f);
}

public void CancelSprint()
{
    speed = 6f;
    Invoke("ReloadSprint", 5f);
}

public void ReloadSprint()
{
    SprintB.interactable = true;
}
}
