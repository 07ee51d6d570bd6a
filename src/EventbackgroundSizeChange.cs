/*
 * While a banner is loaded, shifts this sprite's top anchor offset by 80 times the root's pixel
 * adjustment, rounded up, so an adjustment of 1.5 adds 120. The offset is recomputed only when the
 * banner state, screen orientation or adjustment changes.
 */
using UnityEngine;
using System;

public class EventbackgroundSizeChange : MonoBehaviour {

	public UIRoot root;
	private bool banner = false;
	private UISprite sprt;
	private ScreenOrientation orient;
    private int defaultSize;
    private float multi = 1;
	
	void Start () {
		sprt = GetComponent<UISprite>();
		orient = Screen.orientation;
		// The unshifted offset is cached once at start.
		defaultSize = sprt.topAnchor.absolute;
	}

	void Update () {
        if (banner != AdController.Instance.IsBanner() || orient != Screen.orientation || multi != root.pixelSizeAdjustment)
        {
			banner = AdController.Instance.IsBanner();
			orient = Screen.orientation;
            multi = root.pixelSizeAdjustment;
            if (banner && sprt != null)
            {
                sprt.topAnchor.absolute = defaultSize + (int)Math.Ceiling(80f * multi);
            }
            else if (sprt != null)
            {
                sprt.topAnchor.absolute = defaultSize;
            }

			sprt.ResetAndUpdateAnchors();
		}
	}
}
