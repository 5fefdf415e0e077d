/*
 * Animates a dock-style row of twelve items. Each frame it shows, hides or fades in the items
 * according to the menu state in Main_Menus.Instance and to whether the Game_Screen_03 and
 * Game_Screen_07 animations are playing. While the state is GS_07_Grp it hit-tests the cursor
 * against the RefHolder textures, stores the hovered slot in ElementIndex and DockStateActive, and
 * writes that slot's label into ProductName and ProductBonus. The hovered slot and its near
 * neighbours are then scaled and raised by distance. When the cursor is over no slot, every item
 * eases back to the rest position and scale that Awake recorded.
 */
using UnityEngine;

public class Dock_Animation : MonoBehaviour
{
	
	 /// <summary>
	 /// Assigned in Awake, so if several instances exist the last one to run Awake is the one
	 /// reached through this field.
	 /// </summary>
	 public static Dock_Animation Instance ;

	 /// <summary>
	 /// Slot treated as hovered. It defaults to 0 and keeps its last value after the cursor leaves,
	 /// which lets the reset step clear the right DockStateActive entry and lets the magnify step
	 /// know which slot it centres on.
	 /// </summary>
	 public int ElementIndex;
     /// <summary>
     /// Hit-test targets read through their guiTexture. Update indexes entries 0 to 11 directly, so
     /// this array needs at least twelve entries; its Length also bounds the show and hide loops
     /// that index DockElements.
     /// </summary>
     public GameObject [] RefHolder;
     /// <summary>
     /// The items that are moved and scaled; entry i pairs with RefHolder[i]. Awake and the reset
     /// step use indexes 0 to 11, so at least twelve entries are required.
     /// </summary>
     public GameObject [] DockElements;
     /// <summary>
     /// Rest positions, rebuilt in Awake from the items' transforms, so any value set in the
     /// inspector is replaced.
     /// </summary>
     public Vector3 [] DockElementsInitialPos;
	 /// <summary>
	 /// Rest scales, captured in Awake alongside the rest positions and used as the reset targets.
	 /// </summary>
	 public Vector3 [] DockElementsInitialScale;
	 /// <summary>
	 /// Per-slot hover flags: a hit test sets one, and only the entry at ElementIndex is cleared
	 /// when the cursor leaves every slot. Indexes 0 to 11 are written, so at least twelve entries
	 /// are needed.
	 /// </summary>
	 public bool [] DockStateActive;

     //FX MAX SIZE
     public Vector3 IntialSize;
     /// <summary>
     /// Target scales by distance from the hovered slot: SizeA for the slot itself, SizeB one step
     /// away, SizeC two, SizeD three; slots four or more away go to IntialSize.
     /// </summary>
     public Vector3 SizeA;
     public Vector3 SizeB;
     public Vector3 SizeC;
     public Vector3 SizeD;
     public Vector3 SizeE;

     //FX MAX POS;
     public Vector3 IntialPos;
     /// <summary>
     /// Only the y of PosA to PosD is read, as the height a slot rises to at the matching distance;
     /// x and z come from the slot's rest position.
     /// </summary>
     public Vector3 PosA  ;
     public Vector3 PosB ;
     public Vector3 PosC ;
     public Vector3 PosD;
     public Vector3 PosE ;

     /// <summary>
     /// Scale step for MoveTowards, in units per second. At 60 fps this is 0.75/60 = 0.0125 per
     /// frame, so going from scale 1 to 1.5 takes about 0.67 s at a constant rate.
     /// </summary>
     public float AnimForwardScaleSpeed = 0.75f;
     /// <summary>
     /// Multiplied by Time.deltaTime to form the Lerp factor. At 60 fps, 12 × 1/60 = 0.2, so each
     /// frame covers 20% of the remaining distance. Below about 12 fps the factor reaches 1, Lerp
     /// clamps, and items snap to their targets.
     /// </summary>
     public float AnimForwardMvtSpeed=12;
	
	public bool Hide;
	
	/// <summary>
	/// Latch for the fade-in: true after the items have faded in, false after they are hidden or
	/// shown for GS_08_Grp. Because of it, the hide and the fade-in each run once per change of
	/// state instead of every frame.
	/// </summary>
	public bool FadeDisplay = true;
			
	 /// <summary>
	 /// Text objects whose guiText shows the label of the hovered slot; Update enables, disables
	 /// and rewrites them.
	 /// </summary>
	 public GameObject ProductName;
	 public GameObject ProductBonus;
	

	 /// <summary>
	 /// Records the rest transforms of the first twelve items before any Update runs. Every ease
	 /// back to rest and every rest-based target below reads these arrays.
	 /// </summary>
	 void Awake()
     {
          Instance = this ;
     	 
         DockElementsInitialPos = new Vector3[12];
		 DockElementsInitialScale = new Vector3[12];
		
		
         // The count is fixed at 12, independent of the arrays' lengths, so a DockElements array
         // with fewer entries throws here.
         for (int i = 0; i <12; i++)
         {
            DockElementsInitialPos[i] = DockElements[i].transform.position;
			DockElementsInitialScale[i] = DockElements[i].transform.localScale;
         }
     }

	// Use this for initialization
	void Start ()
	{
		
	}

	
	// Update is called once per frame
	void Update ()
	{
	
// Both objects are looked up by name every frame. If a lookup returns null, any isPlaying check
// below that reaches it throws.
GameObject spawn_screen = GameObject.Find ("Game_Screen_03");
GameObject result_screen = GameObject.Find ("Game_Screen_07");
	
	// Hide step: runs outside GS_07_Grp, once the items have faded in, while the spawn screen
	// animation plays. Clearing FadeDisplay keeps it from repeating until a later fade-in sets the
	// latch again.
	if(Main_Menus.Instance.CurrentMenuState!= "GS_07_Grp" && FadeDisplay &&spawn_screen.animation.isPlaying)
	{

	// Bounded by RefHolder.Length but indexing DockElements, so DockElements must be at least as
	// long as RefHolder.
	for (int i = 0; i < RefHolder.Length; i++)
    {
       DockElements[i].active = false;	
    }

	FadeDisplay= false;
	ProductName.guiText.enabled =false;
	ProductBonus.guiText.enabled =false;
	
	}
	
	// GS_08_Grp shows every item at once without a fade and hides both labels. It leaves
	// FadeDisplay false, so a later return to GS_07_Grp replays the fade-in.
	if(Main_Menus.Instance.CurrentMenuState=="GS_08_Grp")
	{

	for (int i = 0; i < RefHolder.Length; i++)
    {
       DockElements[i].active = true;		
    }

	FadeDisplay = false;
	ProductName.guiText.enabled = false;
	ProductBonus.guiText.enabled = false;
	}
	
	// Fade-in waits until the spawn screen animation has stopped, then activates each item and
	// plays its Fade_In clip. Setting FadeDisplay true stops the clip from restarting every frame
	// and arms the hide step.
	if(Main_Menus.Instance.CurrentMenuState== "GS_07_Grp"&& !FadeDisplay && !spawn_screen.animation.isPlaying)
	{
		for(int i = 0; i< RefHolder.Length; i++)
		{
			DockElements[i].active = true;
			DockElements[i].animation.Play("Fade_In");

		}
		
		FadeDisplay = true;
	}
	
	// The labels become visible only when neither screen animation is playing; until then they
	// keep whatever state the earlier steps left.
	if(Main_Menus.Instance.CurrentMenuState== "GS_07_Grp" && !spawn_screen.animation.isPlaying && !result_screen.animation.isPlaying)
	{
		ProductName.guiText.enabled = true;
		ProductBonus.guiText.enabled = true;
	}
	
	
	
	
	// Hover detection runs only in this state. The checks go in index order and do not exclude
	// each other, so if the cursor lies in several textures, each gets its flag set and the
	// highest index ends up in ElementIndex and the labels. For example, a cursor over slots 3 and
	// 4 leaves both flags true and ElementIndex at 4.
	if(Main_Menus.Instance.CurrentMenuState == "GS_07_Grp")
	{
		// Activates the label objects every frame in this state; whether their guiText is drawn is
		// controlled separately by the enabled flags set above.
		ProductName.active = true;
		ProductBonus.active = true;
		
		// HitTest checks Input.mousePosition, in screen pixels, against the texture's screen
		// rectangle. Each branch sets the flag, the index and both label strings for its own slot.
		if(RefHolder[0].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[0] = true;
			ElementIndex=0;
			ProductName.guiText.text = "Mousse Curly Look";
			ProductBonus.guiText.text = " + 100 pt";
			
		}
		
		if(RefHolder[1].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[1] = true;
			ElementIndex=1;
			ProductName.guiText.text = "Effet Mouille";
			ProductBonus.guiText.text = " + Vitesse";
		}
		
		
		if(RefHolder[2].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[2] = true;
			ElementIndex=2;
			ProductName.guiText.text = "Chaos Look";
			ProductBonus.guiText.text = " + 100 pt";
		}
		
		if(RefHolder[3].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[3] = true;
			ElementIndex=3;
			ProductName.guiText.text = "Max Power";
			ProductBonus.guiText.text = " + Vitesse";
		}
		
		
		if(RefHolder[4].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[4] = true;
			ElementIndex=4;
			ProductName.guiText.text = "Titan Look";
			ProductBonus.guiText.text = " + 100 pt";
		}
		
		if(RefHolder[5].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[5] = true;
			ElementIndex=5;
			ProductName.guiText.text = "V12";
			ProductBonus.guiText.text = " + Vie";
		}
		
		if(RefHolder[6].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[6] = true;
			ElementIndex=6;
			ProductName.guiText.text = "Absolu Fix";
			ProductBonus.guiText.text = " + Vie";
		}
		
		
		if(RefHolder[7].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[7] = true;
			ElementIndex=7;
			ProductName.guiText.text = "Wet Look";
			ProductBonus.guiText.text = " + 100 pt";
		}
		
		if(RefHolder[8].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[8] = true;
			ElementIndex=8;
			ProductName.guiText.text = "Extreme";
			ProductBonus.guiText.text = " + Bouclier";
		}
		
		if(RefHolder[9].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[9] = true;
			ElementIndex=9;
			ProductName.guiText.text = "Stand Up Look";
			ProductBonus.guiText.text = " + 100 pt";
		}
		
		if(RefHolder[10].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[10] = true;
			ElementIndex=10;
			ProductName.guiText.text = "Power N Touch";
			ProductBonus.guiText.text = " + Bouclier";
		}
		
		if(RefHolder[11].guiTexture.HitTest(Input.mousePosition))
		{
			DockStateActive[11] = true;
			ElementIndex=11;
			ProductName.guiText.text = "Mousse Cashmere Touch";
			ProductBonus.guiText.text = " + 100 pt";
		}
	}
			
		
		
			//On test si le curseur n'est pas sur le bouton
		int NumberPas = 0;
			// Counts the textures not under the cursor; the count equals RefHolder.Length only
			// when the cursor is over none of them. This check runs in every menu state, not just
			// GS_07_Grp.
			for(int i = 0; i < RefHolder.Length; i++)
			{
				if(!RefHolder[i].guiTexture.HitTest(Input.mousePosition))
				{
						NumberPas ++;
					
					
				}
			}
			
			if(NumberPas == RefHolder.Length)
			{
				// Clears only the flag at ElementIndex, which ends the magnify step below. For
				// example, after hovering slot 5, leaving all slots clears DockStateActive[5]
				// while ElementIndex stays 5.
				DockStateActive[ElementIndex] = false;
				//On anime le slot principal que si le curseur n'est pas dans un bouton
				DockElements[0].transform.localScale 	= Vector3.MoveTowards(DockElements[0].transform.localScale, DockElementsInitialScale[0], AnimForwardScaleSpeed* Time.deltaTime); 
	           	// Position eases with Lerp, covering a fraction of the remaining gap each frame,
	           	// while scale moves with MoveTowards at a constant rate. Scale therefore settles
	           	// linearly while position slows as it nears the rest point.
	           	DockElements[0].transform.position 		= Vector3.Lerp(DockElements[0].transform.position, DockElementsInitialPos[0], AnimForwardMvtSpeed * Time.deltaTime);
		
					// The same pair of steps repeats for slots 1 to 11 using fixed indexes, so
					// twelve items and twelve recorded rest values must exist.
					DockElements[1].transform.localScale 	= Vector3.MoveTowards(DockElements[1].transform.localScale, DockElementsInitialScale[1], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[1].transform.position 		= Vector3.Lerp(DockElements[1].transform.position, DockElementsInitialPos[1], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[2].transform.localScale 	= Vector3.MoveTowards(DockElements[2].transform.localScale, DockElementsInitialScale[2], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[2].transform.position 		= Vector3.Lerp(DockElements[2].transform.position, DockElementsInitialPos[2], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[3].transform.localScale 	= Vector3.MoveTowards(DockElements[3].transform.localScale, DockElementsInitialScale[3], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[3].transform.position 		= Vector3.Lerp(DockElements[3].transform.position, DockElementsInitialPos[3], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[4].transform.localScale 	= Vector3.MoveTowards(DockElements[4].transform.localScale, DockElementsInitialScale[4], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[4].transform.position 		= Vector3.Lerp(DockElements[4].transform.position, DockElementsInitialPos[4], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[5].transform.localScale 	= Vector3.MoveTowards(DockElements[5].transform.localScale, DockElementsInitialScale[5], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[5].transform.position 		= Vector3.Lerp(DockElements[5].transform.position, DockElementsInitialPos[5], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[6].transform.localScale 	= Vector3.MoveTowards(DockElements[6].transform.localScale, DockElementsInitialScale[6], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[6].transform.position 		= Vector3.Lerp(DockElements[6].transform.position, DockElementsInitialPos[6], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[7].transform.localScale 	= Vector3.MoveTowards(DockElements[7].transform.localScale, DockElementsInitialScale[7], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[7].transform.position 		= Vector3.Lerp(DockElements[7].transform.position, DockElementsInitialPos[7], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[8].transform.localScale 	= Vector3.MoveTowards(DockElements[8].transform.localScale, DockElementsInitialScale[8], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[8].transform.position 		= Vector3.Lerp(DockElements[8].transform.position, DockElementsInitialPos[8], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[9].transform.localScale 	= Vector3.MoveTowards(DockElements[9].transform.localScale, DockElementsInitialScale[9], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[9].transform.position 		= Vector3.Lerp(DockElements[9].transform.position, DockElementsInitialPos[9], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[10].transform.localScale 	= Vector3.MoveTowards(DockElements[10].transform.localScale, DockElementsInitialScale[10], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[10].transform.position 		= Vector3.Lerp(DockElements[10].transform.position, DockElementsInitialPos[10], AnimForwardMvtSpeed * Time.deltaTime);
		
		
					DockElements[11].transform.localScale 	= Vector3.MoveTowards(DockElements[11].transform.localScale, DockElementsInitialScale[11], AnimForwardScaleSpeed* Time.deltaTime); 
	           		DockElements[11].transform.position 		= Vector3.Lerp(DockElements[11].transform.position, DockElementsInitialPos[11], AnimForwardMvtSpeed * Time.deltaTime);
		
			}
		
		
		// Magnify step, which runs in any menu state while the flag at ElementIndex is set. Slots
		// within three steps get a rank-specific z (210, 209, 208, 207), a scale target from SizeA
		// to SizeD, and a height from PosA to PosD. Every farther slot gets z 200, IntialSize and
		// its rest x and y.
		if(DockStateActive[ElementIndex])
		{
			// z is forced to 210, then the Lerp below pulls it part of the way toward the rest z.
			// Each frame therefore ends at 210 + t × (restZ − 210); with restZ 200 and t 0.2 that
			// is 208.
			DockElements[ElementIndex].transform.position =  new Vector3(DockElements[ElementIndex].transform.position.x, DockElements[ElementIndex].transform.position.y, 210f);
		DockElements[ElementIndex].transform.localScale  = Vector3.MoveTowards(DockElements[ElementIndex].transform.localScale, SizeA, AnimForwardScaleSpeed * Time.deltaTime);	
		// The target keeps the slot's rest x and z and takes only the height from PosA, so the
		// slot moves vertically toward PosA.y and back toward its rest z.
		Vector3 FinalPosition = new Vector3(DockElementsInitialPos[ElementIndex].x, PosA.y, DockElementsInitialPos[ElementIndex].z);
		DockElements[ElementIndex].transform.position = Vector3.Lerp(DockElements[ElementIndex].transform.position, FinalPosition, Time.deltaTime * AnimForwardMvtSpeed);
		

		
		

		// Each neighbour is guarded so its index stays within 0 to Length − 1. At ElementIndex 10,
		// +1 (slot 11) runs but +2 (slot 12) is skipped; at 0 only the right-hand offsets run.
		if(ElementIndex +1 < DockElements.Length)
			{
			DockElements[ElementIndex+1].transform.position = new Vector3(DockElements[ElementIndex+1].transform.position.x, DockElements[ElementIndex+1].transform.position.y, 209f);
			DockElements[ElementIndex+1].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+1].transform.localScale, SizeB, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition2= new Vector3(DockElementsInitialPos[ElementIndex+1].x, PosB.y, DockElementsInitialPos[ElementIndex+1].z);
			DockElements[ElementIndex+1].transform.position = Vector3.Lerp(DockElements[ElementIndex+1].transform.position, FinalPosition2, AnimForwardMvtSpeed * Time.deltaTime);
			}
			
		// Left-hand neighbour at distance one, treated like the right-hand one: z 209, SizeB and
		// PosB's height.
		if(ElementIndex -1  >= 0)
			{
			DockElements[ElementIndex-1].transform.position = new Vector3(DockElements[ElementIndex-1].transform.position.x, DockElements[ElementIndex-1].transform.position.y, 209f);
			DockElements[ElementIndex-1].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-1].transform.localScale, SizeB, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition3= new Vector3(DockElementsInitialPos[ElementIndex-1].x, PosB.y, DockElementsInitialPos[ElementIndex-1].z);
			DockElements[ElementIndex-1].transform.position = Vector3.Lerp(DockElements[ElementIndex-1].transform.position, FinalPosition3, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		
		
		
		// Neighbours two away on the right use z 208, SizeC and PosC's height.
		if(ElementIndex +2 < DockElements.Length)
			{
			DockElements[ElementIndex+2].transform.position = new Vector3(DockElements[ElementIndex+2].transform.position.x, DockElements[ElementIndex+2].transform.position.y, 208f);
			DockElements[ElementIndex+2].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+2].transform.localScale, SizeC, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition4= new Vector3(DockElementsInitialPos[ElementIndex+2].x, PosC.y, DockElementsInitialPos[ElementIndex+2].z);
			DockElements[ElementIndex+2].transform.position = Vector3.Lerp(DockElements[ElementIndex+2].transform.position, FinalPosition4, AnimForwardMvtSpeed * Time.deltaTime);
			}
			
		// Mirror of the step above for the slot two to the left.
		if(ElementIndex -2  >= 0)
			{
			DockElements[ElementIndex-2].transform.position = new Vector3(DockElements[ElementIndex-2].transform.position.x, DockElements[ElementIndex-2].transform.position.y, 208f);
			DockElements[ElementIndex-2].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-2].transform.localScale, SizeC, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition5= new Vector3(DockElementsInitialPos[ElementIndex-2].x, PosC.y, DockElementsInitialPos[ElementIndex-2].z);
			DockElements[ElementIndex-2].transform.position = Vector3.Lerp(DockElements[ElementIndex-2].transform.position, FinalPosition5, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		
		
		// Neighbours three away on the right use z 207, SizeD and PosD's height.
		if(ElementIndex +3 < DockElements.Length)
			{
			DockElements[ElementIndex+3].transform.position = new Vector3(DockElements[ElementIndex+3].transform.position.x, DockElements[ElementIndex+3].transform.position.y, 207f);
			DockElements[ElementIndex+3].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+3].transform.localScale, SizeD, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition6= new Vector3(DockElementsInitialPos[ElementIndex+3].x, PosD.y, DockElementsInitialPos[ElementIndex+3].z);
			DockElements[ElementIndex+3].transform.position = Vector3.Lerp(DockElements[ElementIndex+3].transform.position, FinalPosition6, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		// Mirror of the step above for the slot three to the left.
		if(ElementIndex -3  >= 0)
			{
			DockElements[ElementIndex-3].transform.position = new Vector3(DockElements[ElementIndex-3].transform.position.x, DockElements[ElementIndex-3].transform.position.y, 207f);
			DockElements[ElementIndex-3].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-3].transform.localScale, SizeD, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition7= new Vector3(DockElementsInitialPos[ElementIndex-3].x, PosD.y, DockElementsInitialPos[ElementIndex-3].z);
			DockElements[ElementIndex-3].transform.position = Vector3.Lerp(DockElements[ElementIndex-3].transform.position, FinalPosition7, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		// Slots four or more away have z set to 200 and also targeted at 200, so their z stays
		// exactly 200. Their scale eases to IntialSize and their position to the rest x and y,
		// which lowers any slot raised by an earlier hover.
		if(ElementIndex +4 < DockElements.Length)
			{
			DockElements[ElementIndex+4].transform.position = new Vector3(DockElements[ElementIndex+4].transform.position.x, DockElements[ElementIndex+4].transform.position.y, 200f);
			DockElements[ElementIndex+4].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+4].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition8= new Vector3(DockElementsInitialPos[ElementIndex+4].x, DockElementsInitialPos[ElementIndex+4].y, 200f);
			DockElements[ElementIndex+4].transform.position = Vector3.Lerp(DockElements[ElementIndex+4].transform.position, FinalPosition8, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex +5 < DockElements.Length)
			{
			DockElements[ElementIndex+5].transform.position = new Vector3(DockElements[ElementIndex+5].transform.position.x, DockElements[ElementIndex+5].transform.position.y, 200f);
			DockElements[ElementIndex+5].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+5].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition9= new Vector3(DockElementsInitialPos[ElementIndex+5].x, DockElementsInitialPos[ElementIndex+5].y, 200f);
			DockElements[ElementIndex+5].transform.position = Vector3.Lerp(DockElements[ElementIndex+5].transform.position, FinalPosition9, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex +6 < DockElements.Length)
			{
			DockElements[ElementIndex+6].transform.position = new Vector3(DockElements[ElementIndex+6].transform.position.x, DockElements[ElementIndex+6].transform.position.y, 200f);
			DockElements[ElementIndex+6].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+6].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition10= new Vector3(DockElementsInitialPos[ElementIndex+6].x, DockElementsInitialPos[ElementIndex+6].y, 200f);
			DockElements[ElementIndex+6].transform.position = Vector3.Lerp(DockElements[ElementIndex+6].transform.position, FinalPosition10, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex +7 < DockElements.Length)
			{
			DockElements[ElementIndex+7].transform.position = new Vector3(DockElements[ElementIndex+7].transform.position.x, DockElements[ElementIndex+7].transform.position.y, 200f);
			DockElements[ElementIndex+7].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+7].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition11= new Vector3(DockElementsInitialPos[ElementIndex+7].x, DockElementsInitialPos[ElementIndex+7].y, 200f);
			DockElements[ElementIndex+7].transform.position = Vector3.Lerp(DockElements[ElementIndex+7].transform.position, FinalPosition11, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex +8 < DockElements.Length)
			{
			DockElements[ElementIndex+8].transform.position = new Vector3(DockElements[ElementIndex+8].transform.position.x, DockElements[ElementIndex+8].transform.position.y, 200f);
			DockElements[ElementIndex+8].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+8].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition12= new Vector3(DockElementsInitialPos[ElementIndex+8].x, DockElementsInitialPos[ElementIndex+8].y, 200f);
			DockElements[ElementIndex+8].transform.position = Vector3.Lerp(DockElements[ElementIndex+8].transform.position, FinalPosition12, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex +9 < DockElements.Length)
			{
			DockElements[ElementIndex+9].transform.position = new Vector3(DockElements[ElementIndex+9].transform.position.x, DockElements[ElementIndex+9].transform.position.y, 200f);
			DockElements[ElementIndex+9].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+9].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition13= new Vector3(DockElementsInitialPos[ElementIndex+9].x, DockElementsInitialPos[ElementIndex+9].y, 200f);
			DockElements[ElementIndex+9].transform.position = Vector3.Lerp(DockElements[ElementIndex+9].transform.position, FinalPosition13, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex +10 < DockElements.Length)
			{
			DockElements[ElementIndex+10].transform.position = new Vector3(DockElements[ElementIndex+10].transform.position.x, DockElements[ElementIndex+10].transform.position.y, 200f);
			DockElements[ElementIndex+10].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+10].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition14= new Vector3(DockElementsInitialPos[ElementIndex+10].x, DockElementsInitialPos[ElementIndex+10].y, 200f);
			DockElements[ElementIndex+10].transform.position = Vector3.Lerp(DockElements[ElementIndex+10].transform.position, FinalPosition14, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		// Offset +11 can only apply when ElementIndex is 0, the one case where slot 11 is eleven
		// steps away.
		if(ElementIndex +11 < DockElements.Length)
			{
			DockElements[ElementIndex+11].transform.position = new Vector3(DockElements[ElementIndex+11].transform.position.x, DockElements[ElementIndex+11].transform.position.y, 200f);
			DockElements[ElementIndex+11].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex+11].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition15= new Vector3(DockElementsInitialPos[ElementIndex+11].x, DockElementsInitialPos[ElementIndex+11].y, 200f);
			DockElements[ElementIndex+11].transform.position = Vector3.Lerp(DockElements[ElementIndex+11].transform.position, FinalPosition15, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		// Left-hand slots four to eleven away get the same treatment as the right-hand ones.
		// Together the two sides reach every slot at distance four or more, since the offsets run
		// up to 11.
		if(ElementIndex -4  >= 0)
			{
			DockElements[ElementIndex-4].transform.position = new Vector3(DockElements[ElementIndex-4].transform.position.x, DockElements[ElementIndex-4].transform.position.y, 200f);
			DockElements[ElementIndex-4].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-4].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition16= new Vector3(DockElementsInitialPos[ElementIndex-4].x, DockElementsInitialPos[ElementIndex-4].y, 200f);
			DockElements[ElementIndex-4].transform.position = Vector3.Lerp(DockElements[ElementIndex-4].transform.position, FinalPosition16, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex -5  >= 0)
			{
			DockElements[ElementIndex-5].transform.position = new Vector3(DockElements[ElementIndex-5].transform.position.x, DockElements[ElementIndex-5].transform.position.y, 200f);
			DockElements[ElementIndex-5].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-5].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition17= new Vector3(DockElementsInitialPos[ElementIndex-5].x, DockElementsInitialPos[ElementIndex-5].y, 200f);
			DockElements[ElementIndex-5].transform.position = Vector3.Lerp(DockElements[ElementIndex-5].transform.position, FinalPosition17, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex -6  >= 0)
			{
			DockElements[ElementIndex-6].transform.position = new Vector3(DockElements[ElementIndex-6].transform.position.x, DockElements[ElementIndex-6].transform.position.y, 200f);
			DockElements[ElementIndex-6].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-6].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition18= new Vector3(DockElementsInitialPos[ElementIndex-6].x, DockElementsInitialPos[ElementIndex-6].y, 200f);
			DockElements[ElementIndex-6].transform.position = Vector3.Lerp(DockElements[ElementIndex-6].transform.position, FinalPosition18, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex -7  >= 0)
			{
			DockElements[ElementIndex-7].transform.position = new Vector3(DockElements[ElementIndex-7].transform.position.x, DockElements[ElementIndex-7].transform.position.y, 200f);
			DockElements[ElementIndex-7].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-7].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition19= new Vector3(DockElementsInitialPos[ElementIndex-7].x, DockElementsInitialPos[ElementIndex-7].y, 200f);
			DockElements[ElementIndex-7].transform.position = Vector3.Lerp(DockElements[ElementIndex-7].transform.position, FinalPosition19, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		if(ElementIndex -8  >= 0)
			{
			DockElements[ElementIndex-8].transform.position = new Vector3(DockElements[ElementIndex-8].transform.position.x, DockElements[ElementIndex-8].transform.position.y, 200f);
			DockElements[ElementIndex-8].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-8].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition20= new Vector3(DockElementsInitialPos[ElementIndex-8].x, DockElementsInitialPos[ElementIndex-8].y, 200f);
			DockElements[ElementIndex-8].transform.position = Vector3.Lerp(DockElements[ElementIndex-8].transform.position, FinalPosition20, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex -9  >= 0)
			{
			DockElements[ElementIndex-9].transform.position = new Vector3(DockElements[ElementIndex-9].transform.position.x, DockElements[ElementIndex-9].transform.position.y, 200f);
			DockElements[ElementIndex-9].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-9].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition21= new Vector3(DockElementsInitialPos[ElementIndex-9].x, DockElementsInitialPos[ElementIndex-9].y, 200f);
			DockElements[ElementIndex-9].transform.position = Vector3.Lerp(DockElements[ElementIndex-9].transform.position, FinalPosition21, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex -10  >= 0)
			{
			DockElements[ElementIndex-10].transform.position = new Vector3(DockElements[ElementIndex-10].transform.position.x, DockElements[ElementIndex-10].transform.position.y, 200f);
			DockElements[ElementIndex-10].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-10].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition22= new Vector3(DockElementsInitialPos[ElementIndex-10].x, DockElementsInitialPos[ElementIndex-10].y, 200f);
			DockElements[ElementIndex-10].transform.position = Vector3.Lerp(DockElements[ElementIndex-10].transform.position, FinalPosition22, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		if(ElementIndex -11  >= 0)
			{
			DockElements[ElementIndex-11].transform.position = new Vector3(DockElements[ElementIndex-11].transform.position.x, DockElements[ElementIndex-11].transform.position.y, 200f);
			DockElements[ElementIndex-11].transform.localScale = Vector3.MoveTowards(DockElements[ElementIndex-11].transform.localScale, IntialSize, AnimForwardScaleSpeed * Time.deltaTime);	
			Vector3 FinalPosition23= new Vector3(DockElementsInitialPos[ElementIndex-11].x, DockElementsInitialPos[ElementIndex-11].y, 200f);
			DockElements[ElementIndex-11].transform.position = Vector3.Lerp(DockElements[ElementIndex-11].transform.position, FinalPosition23, AnimForwardMvtSpeed * Time.deltaTime);
			}
		
		
		
		
		}
		
	}
}
