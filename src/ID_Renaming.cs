using UnityEngine;

/// <summary>
/// Appends this object's instance ID to its own name and to each assigned child's name, so each
/// live copy gets distinct names.
/// </summary>
public class ID_Renaming : MonoBehaviour {

	//--[	variables
	public GameObject ChildA;
	public GameObject ChildB;
	public GameObject ChildC;
	//--]
	
	
	//--[	functions
	
	void Awake ()
	{
		// Gather instance ID
		int unique_id = this.gameObject.GetInstanceID();
		
		// Assign parent unique ID
		this.gameObject.name = this.gameObject.name + unique_id;
		
		// Assign child unique IDs
		if(ChildA != null)ChildA.name = ChildA.name + "(Clone)" + unique_id;
		if(ChildB != null)ChildB.name = ChildB.name + "(Clone)" + unique_id;
		if(ChildC != null)ChildC.name = ChildC.name + "(Clone)" + unique_id;
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	//--]
}
