/*
 * Pulses the object once a second. Each InvokeRepeating tick resets the scale to 1 and then chains
 * five DOTween steps of 0.2 s each: 1.10, 1.17, 1.24, 1.17, then back to 1.0. The whole pulse
 * takes 1 s, matching the repeat interval.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		InvokeRepeating ("ScaleButtonBig", 0f, 1f);

	}

	void OnEnable() {
	}

	public void ScaleButtonBig () {

		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		AnimationZoomOut1 ();
	}

	void AnimationZoomOut1() {

		this.transform.DOScale(1.10f, 0.20f).OnComplete(AnimationZoomOut2);
	}
	void AnimationZoomOut2() {
		
		this.transform.DOScale(1.17f, 0.20f).OnComplete(AnimationZoomOut3);
	}
	void AnimationZoomOut3() {
		
		this.transform.DOScale(1.24f, 0.20f).OnComplete(AnimationZoomIn1);
	}
	void AnimationZoomIn1() {
		
		this.transform.DOScale(1.17f, 0.20f).OnComplete (AnimationZoomIn2);
	}
	
	void AnimationZoomIn2() {
		
		this.transform.DOScale (1.0f, 0.20f);
	}

}
