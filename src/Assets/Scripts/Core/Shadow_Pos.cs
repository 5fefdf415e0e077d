using UnityEngine;

public class Shadow_Pos : MonoBehaviour {
    GameObject Target;

	// Use this for initialization
	void Awake () {
        Target=GameObject.FindWithTag("Player");	
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Target is looked up once in Awake; the shadow destroys itself when none was found or it
        // was destroyed.
        if (Target != null)
            {
		gameObject.transform.position=new Vector3(Target.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z);
            }
            else { Destroy(gameObject); }
	}
}
