/*
 * An empty MonoBehaviour whose Sample, Start and Update methods do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmaADMediaSampleScript : MonoBehaviour

{

	void Sample(){

	}

	void Start()

	{       

	}

	void Update()

	{

	}

}
