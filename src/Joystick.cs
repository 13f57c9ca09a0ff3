/*
 * An on-screen joystick that moves and turns the player while a pointer is held. Pointer down
 * starts the PlayerMove loop, drags update the knob and the move direction, and pointer up
 * recenters the knob and stops the loop. Speed comes from playerS.speed, so sprinting changes
 * joystick movement too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    
    public Transform player;
    public float moveSpeed = 6f;
    private Vector3 move;
    public RectTransform pad;

    public Player playerS;

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        // Keeps the knob inside the pad's radius: with a pad 200 wide, a drag 150 to the right is
        // clamped to 100.
        transform.localPosition = Vector2.ClampMagnitude((eventData.position - (Vector2)pad.position), pad.rect.width * 0.5f);
        // Screen y becomes world z. Normalizing gives a fixed speed at any knob distance, so (30,
        // 40) becomes (0.6, 0, 0.8).
        move = new Vector3(transform.localPosition.x, 0, transform.localPosition.y).normalized;

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Started by name because StopCoroutine with a string can only stop coroutines started
        // with that same string.
        StartCoroutine("PlayerMove");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localPosition = Vector3.zero;
        move = Vector3.zero;
        StopCoroutine("PlayerMove");
    }

    IEnumerator PlayerMove()
    {
        while (true)
        {
            player.Translate(move * playerS.speed * Time.deltaTime, Space.World);
            if (move != Vector3.zero)
            {
                // A factor of 5 × deltaTime turns the player gradually toward the stick direction
                // instead of snapping.
                player.rotation = Quaternion.Slerp(player.rotation, Quaternion.LookRotation(move), 5f * Time.deltaTime);
            }
            yield return null;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
}
