/*
 * Handles the player picking up an item. It plays a vanish effect at the item and reads substrings
 * of the item's object name to choose a bonus. It then spawns a matching floating effect and
 * applies the bonus through the shared Game_Level_Manager and Char_Controller instances. Items
 * matching none of the six life, speed or shield fragments score points instead.
 */
using UnityEngine;

public class Products_Activity : MonoBehaviour {
	
	public GameObject ItemVanishEffect;
	public GameObject BonusPointsEffect;
	public GameObject BonusShiedEffect;
	public GameObject BonusSpeedEffect;
	public GameObject BonusLifeEffect;

	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.collider.tag=="Player") {
				Instantiate(ItemVanishEffect,gameObject.transform.position,Quaternion.identity);

				GameObject ObjRefTrans;
				// Effects keep the item's x and y but sit at depth 1.6, then get pushed up by 200
				// and right by 700, since negating Vector3.left gives +x.
				Vector3 EffectPosVec = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 1.6f);

			   if(gameObject.name.Contains("__Items_Product_12")||gameObject.name.Contains("__Items_Product_01")){
				ObjRefTrans = Instantiate(BonusLifeEffect, EffectPosVec, BonusLifeEffect.transform.rotation) as GameObject;
				ObjRefTrans.rigidbody.AddForce(Vector3.up * 200);
				ObjRefTrans.rigidbody.AddForce(-Vector3.left * 700);
				
				// HitCounter drops one step: length 1 becomes empty, length 2 becomes "A".
				// Checking length 2 first would let "A" be cleared too.
				if(Game_Level_Manager.Instance.MAC.HitCounter.Length==1){
					Game_Level_Manager.Instance.MAC.HitCounter=string.Empty;
				}
				
				if(Game_Level_Manager.Instance.MAC.HitCounter.Length==2){
					Game_Level_Manager.Instance.MAC.HitCounter="A";
				}
				
			   }
				
			   if(gameObject.name.Contains("__Items_Product_07")||gameObject.name.Contains("__Items_Product_02")){
				ObjRefTrans = Instantiate(BonusSpeedEffect, EffectPosVec, BonusSpeedEffect.transform.rotation) as GameObject;
				ObjRefTrans.rigidbody.AddForce(Vector3.up * 200);
				ObjRefTrans.rigidbody.AddForce(-Vector3.left * 700);
			   
				Char_Controller.Instance.SuperMode=true;
				Char_Controller.Instance.PlayerSpeed=30;
				// While jumping, the collider is resized and the player is driven down at 35 units
				// per second.
				if(Char_Controller.Instance.JumpActive) {
					Char_Controller.Instance.ColliderResize(1);
					other.collider.gameObject.rigidbody.velocity=-Vector3.up*35;
				}
			   }
			   
			   if(gameObject.name.Contains("__Items_Product_11")||gameObject.name.Contains("__Items_Product_10")){

				ObjRefTrans = Instantiate(BonusShiedEffect, EffectPosVec, BonusShiedEffect.transform.rotation) as GameObject;
				ObjRefTrans.rigidbody.AddForce(Vector3.up * 200);
				ObjRefTrans.rigidbody.AddForce(-Vector3.left * 700);

				Char_Controller.Instance.ShieldModeEffect.active=true;

			   }
			   
			   if(!gameObject.name.Contains("__Items_Product_12")&&!gameObject.name.Contains("__Items_Product_01")&&
				  !gameObject.name.Contains("__Items_Product_07")&&!gameObject.name.Contains("__Items_Product_02")&&
				  !gameObject.name.Contains("__Items_Product_11")&&!gameObject.name.Contains("__Items_Product_10")) {
												
				ObjRefTrans = Instantiate(BonusPointsEffect, EffectPosVec, BonusPointsEffect.transform.rotation) as GameObject;
				ObjRefTrans.rigidbody.AddForce(Vector3.up * 200);
				ObjRefTrans.rigidbody.AddForce(-Vector3.left * 700);		

				Game_Level_Manager.Instance.MAC.Score=Game_Level_Manager.Instance.MAC.Score+100;
				print("My Score Nbr = " + Game_Level_Manager.Instance.MAC.Score);

			   }

			   // Removing the item stops a second trigger from granting the bonus again.
			   Destroy(gameObject);
		}
	}
}
