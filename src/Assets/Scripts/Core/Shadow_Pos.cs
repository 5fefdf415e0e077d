using UnityEngine;

public class Shadow_Pos : MonoBehaviour {
    GameObject Taget;

	// Use this for initialization
	void Awake () {
        Taget=GameObject.FindWithTag("Player");	
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Taget != null)
            {
		gameObject.transform.position=new Vector3(Taget.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z);
            }
            else { Destroy(gameObject); }
	}
}
