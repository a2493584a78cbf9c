/*
 * Walks the object to the right at speed units per second, keeping its starting y, after setting
 * its animator to the walking state.
 */
using UnityEngine;

public class MenuMovement : MonoBehaviour
{
    public int speed = 12;

    private Vector2 position;
    private Animator animator;

    void Start()
    {
        position = transform.position;
        animator = GetComponent<Animator>();
        animator.SetInteger("AnimState", (int)AnimState.WALKING);
    }

    void Update()
    {
        position.x = transform.position.x + speed * Time.deltaTime;
        transform.position = position;
    }
}
