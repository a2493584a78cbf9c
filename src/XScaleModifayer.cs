/*
 * Scales an object uniformly so its bounds width equals XMaxSize percent of the screen width, once
 * in Awake and again every FixedUpdate unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {

    public bool scaleDownOnly=false;
    public bool calulateStartOnly = false;
    public float XMaxSize = 10.0f;
	void Awake () {
        Calculate();
	}

    void FixedUpdate()
    {
        if (!calulateStartOnly) { Calculate(); }
    }

    public void Calculate()
    {
        Rect rect = PreviewScreenUtil.getObjectBounds(gameObject);
   
        float screenPercent = Screen.width / 100.0f * XMaxSize;
        if (rect.width < screenPercent && scaleDownOnly) { return; }
        
        // Example: a screen width of 1920 and XMaxSize 10 give 192, so a bounds width of 384
        // halves every axis.
        float scaleX = screenPercent / rect.width;
        transform.localScale = transform.localScale * scaleX;
    }
}
