using UnityEngine;

public class Product_Effect_Anim : MonoBehaviour {

	public Texture2D[] ProductEffect;
	public float FramesIndex;
	
	// Use this for initialization

	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		gameObject.renderer.material.mainTexture=ProductEffect[Mathf.FloorToInt(FramesIndex)];
		FramesIndex+=.40f;
		// Wraps before index 23, so ProductEffect needs at least 23 textures.
		if(FramesIndex>=23){
			FramesIndex=0;
		}
	}
}
