/*
 * Floating pickup effect: the sprite rises at speed units per second and stays opaque for
 * solidSeconds through a coroutine. It then loses fadeSpeed alpha each frame and destroys itself
 * once alpha reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PickupScript : MonoBehaviour
{
    [Range (0.0f, 0.5f)]
    public float fadeSpeed = 0.1f;
    public int speed;
    public float solidSeconds = 1;

    Color color;
    SpriteRenderer spriteRenderer;

    bool fadingOut;
    Vector2 position;

    void Start ()
    {
        position = transform.position;
        // The renderer keeps its own colour until fading begins, because this opaque white is
        // applied only from then on.
        color = Color.white;
        spriteRenderer = GetComponent<SpriteRenderer>();
        fadingOut = false;
        StartCoroutine(SolidColor());
    }

    void Update ()
    {
        // Only y advances; x is rewritten each frame from the value captured in Start.
        position.y = (transform.position.y + speed * Time.deltaTime);
        transform.position = position;
        if (fadingOut == true)
        {
            FadeOut();
            if (color.a <= 0)
                Destroy(gameObject);
        }
    }
    void FadeOut()
    {
        color.a -= fadeSpeed;
        spriteRenderer.color = color;
    }
    IEnumerator SolidColor()
    {
        yield return new WaitForSeconds(solidSeconds);
        fadingOut = true;
    }
}
