/*
 * Drives a 2D side-scrolling character from Input System callback contexts. The callback methods
 * only store input in fields; Update applies movement each frame, and other scripts read the
 * fields directly. isInteracting and hasInteracted gate one-shot interactions, and isKeyboard and
 * isGamepad choose which prompt icon is shown.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class playerController : MonoBehaviour
{
    public Rigidbody2D rb;

    public bool isInteracting;
    public bool hasInteracted;

    [Header("Movement")] public float moveSpeed;
    float horizontalMovement;
    public float jumpPower;

    [Header("Ground Control")] public Transform groundCheck;
    [FormerlySerializedAs("groundLawyer")] public LayerMask groundLayer;
    public float groundCheckRadius = 0.2f;
    public bool isGrounded;

    [Header("Controller Method")]
    public bool isKeyboard;
    public bool isGamepad;





    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        isInteracting = false;
        hasInteracted = false;
        isGamepad = false;
        isKeyboard = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Only horizontal velocity comes from input; the vertical part is kept so that gravity and
        // jumps still act.
        rb.linearVelocity = new Vector2(horizontalMovement * moveSpeed, rb.linearVelocity.y);
        // True when any collider on groundLayer overlaps a circle of groundCheckRadius around
        // groundCheck; Jump depends on this value.
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
    }

    public void Move(InputAction.CallbackContext context)
    {
        // Only x is used, so a stick at (0.5, 0.8) with moveSpeed 5 gives 2.5 units per second.
        horizontalMovement = context.ReadValue<Vector2>().x;
        
    }

    public void Jump(InputAction.CallbackContext context)
    {
        if (context.performed && isGrounded)
        {
            
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, jumpPower);
        }
    }

    public void Interact(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            isInteracting = true;
        }
        else if (context.canceled)
        {
            isInteracting = false;
            // Clearing this on release lets the next press fire a one-shot action, such as the
            // bed's day increment, again.
            hasInteracted = false;
        }
    }

    public void Keyboard(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            isKeyboard = true;
            isGamepad = false;

            Debug.Log("Keyboard");
        }

    }

    public void Gamepad(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            isGamepad = true;
            isKeyboard = false;

            Debug.Log("Gamepad");
        }

    }



    private void OnDrawGizmosSelected()
    {
        if (groundCheck != null)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(groundCheck.position, groundCheckRadius);
        }
    }



}
