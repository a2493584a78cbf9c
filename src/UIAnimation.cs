using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIAnimation : MonoBehaviour 
{
    public Sprite[] sprites;
    public int framesPerSec = 12;
    public bool repeating = true;
    
    Image uiAnimation;
    
    float frameLength;
    int frame;
    bool animationStarted;
    
    void Start()
    {
        uiAnimation = GetComponent<Image>();
        
        // framesPerSec must be nonzero; the default 12 gives frames about 0.083 seconds long.
        frameLength = 1.0f / framesPerSec;
        
        if( repeating ) { InvokeRepeating("AdvanceFrame",0.0f,frameLength); }
    }
    void Update()
    {
        // A non-repeating animation plays once each time the object is activated, then deactivates
        // itself and resets the flag so it can play again.
        if( !repeating && gameObject.activeSelf && !animationStarted )
        {
            animationStarted = true;
            StartCoroutine(SingleAnimation());
        }
    }
    
    // Deactivation stops SingleAnimation, so the flag is reset here for the next activation.
    void OnDisable()
    {
        animationStarted = false;
    }

    void AdvanceFrame()
    {
        //move to the next frame
        frame ++;
        
        //if the frame is out out of bounds reset it
        if( frame == sprites.Length ) { frame = 0; }
        
        //update the image, if there is one
        if( uiAnimation != null ) { uiAnimation.sprite = sprites[frame]; }
    }
    
    IEnumerator SingleAnimation()
    {
        yield return new WaitForSeconds(frameLength);
        
        AdvanceFrame();
        
        // Reaching frame 0 again means the cycle has wrapped, which ends a single play.
        if( frame != 0 )
        {
            StartCoroutine(SingleAnimation());
        }
        else
        {
            gameObject.SetActive(false);
            animationStarted = false;
        }
    }
}
