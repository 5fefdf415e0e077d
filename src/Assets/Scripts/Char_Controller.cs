/*
 * Runs a side-scrolling player character as a set of boolean state flags. Update advances these
 * flags each frame, and the collision callbacks overwrite them. Update reads keyboard keys off
 * mobile and on-screen GUITexture buttons on every platform, moves the body forward while a moving
 * state is set, and plays each state's frame array by stepping a float index and flooring it.
 * OnCollisionEnter switches to a new state when it touches colliders tagged Ground, Waiter,
 * Blocker, Climb or Crouch, and ColliderResize reshapes the capsule to fit each pose. SuperMode
 * changes speed, frame sets and jump forces, and it turns itself off after a timer that Update
 * advances.
 */
using UnityEngine;

public class Char_Controller : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake so other scripts can reach the controller without a lookup; with several
	/// instances, the one whose Awake ran last is kept.
	/// </summary>
	public static Char_Controller Instance;
	
	/// <summary>
	/// Drives the "Percent" text: it rises by 1.65 per second while moving and is pinned to 100
	/// once the progress bar's x reaches 0.15.
	/// </summary>
	public float LevelPercent;
	/// <summary>
	/// Copy of the progress bar's x after each step, compared against 0.15 to decide when progress
	/// is complete.
	/// </summary>
	public float LevelPercentxPos;
	
	/// <summary>
	/// Shown as a single static texture when a Blocker stops the player outside super mode.
	/// </summary>
	public Texture2D BlockedNormalMode;
	public Texture2D BlockedSuperMode;
	
	//Texture Animations
	public Object[] IdleFrames;
	/// <summary>
	/// Each array is read with a floored float index, so its length must exceed the largest index
	/// reached: RunFrames needs 16 entries (wrap at 16), IdleFrames 29, FallFrames 61, HitFrames
	/// 100, ArrestedFrames 24 (index clamped at 23).
	/// </summary>
	public Object[] RunFrames;
	public Object[] JumpFrames;
	public Object[] AvoidFrames;
	public Object[] CrouchFrames;
	public Object[] ClimbFrames;		
	public Object[] FallFrames;
	public Object[] HitFrames;
	public Object[] ArrestedFrames;	
	
	public Object[] SuperRunFrames;
	public Object[] SuperJumpFrames;
	public Object[] SuperAvoidFrames;
	public Object[] SuperCrouchFrames;
	public Object[] SuperClimbFrames;
	public Object[] SuperModeEffectFrames;
	
	//Controller Bools
	public bool GoForward;
	/// <summary>
	/// Most transitions clear every other state flag and set one, so in practice one of these is
	/// true at a time; GoForward separately gates forward translation.
	/// </summary>
	public bool RunActive;
	public bool JumpActive;
	public bool AvoidActive;
	public bool CrouchActive;
	public bool GripActive;
	public bool ClimbActive;
	public bool FallActive;
	public bool HitActive;
	public bool BlockedActive;
	public bool ArrestedActive;
	
	//Speed
	public float PlayerSpeed = 25;
	
	//Super Mode Variables
	public bool SuperMode = false;
	/// <summary>
	/// Seconds accumulated while SuperMode is on; reaching more than 10 ends super mode and resets
	/// this to 0.
	/// </summary>
	public float SuperModeTimer = 0;
	
	//Frame Index
	public bool IdleActive = true;
	/// <summary>
	/// True while either crouch linecast hits something overhead; it keeps a crouch from ending
	/// under a low obstacle.
	/// </summary>
	bool CrouchColliderDetection = false;
	/// <summary>
	/// Indices step by a fraction each Update, so animation speed follows frame rate: a 0.8 step
	/// shows most sprites for one or two updates.
	/// </summary>
	float IdleFrameIndex = 0;
	float RunFrameIndex = 0;
	float JumpFrameIndex = 0;
	float AvoidFrameIndex = 0;
	float CrouchFrameIndex = 0;
	float ClimbFrameIndex = 0;
	float FallFrameIndex = 0;
	float HitFrameIndex = 0;
	float ArrestedFrameIndex = 0;		
	float SuperModeTrailFrameIndex = 0;
	
	//LineCheck
	public GameObject CrouchLinecastStartA;
	/// <summary>
	/// Endpoints for the two overhead linecasts that feed CrouchColliderDetection.
	/// </summary>
	public GameObject CrouchLinecastEndA;
	public GameObject CrouchLinecastStartB;
	public GameObject CrouchLinecastEndB;
	/// <summary>
	/// Reassigned by name lookup on each Climb contact and destroyed when a climb finishes.
	/// </summary>
	public GameObject StandLocation;
	public GameObject GripLocation;	
	
	//FX Effects
	public GameObject DustEffect;
	/// <summary>
	/// Acts as a one-hit shield: while active, a hit appends nothing to HitCounter, and each
	/// Waiter, Climb or Crouch hit switches it off.
	/// </summary>
	public GameObject ShieldModeEffect;
	public GameObject SuperModeEffect;	
	
	//Audio
	public AudioSource FxSound;
	public AudioClip JumpSound;
	public AudioClip HitSound;
	
	//Tags
	string ColliderTag = string.Empty;
	
	/// <summary>
	/// Sets the static reference before any Start or Update can read it.
	/// </summary>
	void Awake(){
		Instance = this;
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// Order matters: input first, then forward movement and progress, then the pause gate, then
	/// effects, animations and the super mode timer.
	/// </summary>
	void Update () {
		
			
		//Keyboard True/False SuperMode
		if(Input.GetKeyDown(KeyCode.O)){
			// The O and P keys toggle super mode on every platform; speed becomes 30 in super mode
			// and 25 otherwise.
			SuperMode = true;
			PlayerSpeed = 30;
			
		}
		// Turning super mode off also hides its effect, as the timer does at the end of Update.
		if(Input.GetKeyDown(KeyCode.P)){
			SuperMode = false;
			PlayerSpeed = 25;
			SuperModeEffect.active = false;
		}
		
		
		// Keyboard controls apply off Android and iPhone, and only until the level is finished.
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && !Game_Level_Manager.Instance.LevelFinish){
			//KeyCode Run
			if(Input.anyKeyDown && IdleActive){
				// Leaving idle sets the three flags that start forward translation further down.
				IdleActive = false;
				GoForward = true;
				RunActive = true;
			}
			
			//Keycode Jump
			if(Input.GetKeyDown(KeyCode.Space) && RunActive && !AvoidActive){
				// Space while running starts a jump; zeroing the velocity clears leftover motion
				// before the jump forces are applied by frame index.
				RunActive = false;
				JumpActive = true;
				ColliderResize(1);
				FxSound.audio.PlayOneShot(JumpSound);
				gameObject.rigidbody.velocity = Vector3.zero;
			}
			// Space while blocked resumes forward motion through the avoid animation instead of a
			// jump.
			if(Input.GetKeyDown(KeyCode.Space) && BlockedActive){
				GoForward = true;
				AvoidActive = true;
				BlockedActive = false;
				ColliderResize(1);
				FxSound.audio.PlayOneShot(JumpSound);
				gameObject.rigidbody.velocity = Vector3.zero;
			}		
			// Space while hanging at a grip point starts the climb animation.
			if(Input.GetKeyDown(KeyCode.Space) && GripActive){
				GripActive = false;
				ClimbActive = true;
				ColliderResize(1);
				FxSound.audio.PlayOneShot(JumpSound);
				gameObject.rigidbody.velocity = Vector3.zero;
			}			
			
			//Keycode Crouch
			if(Input.GetKey(KeyCode.DownArrow)){
				// Holding the down arrow while running or crouching keeps the short capsule (shape
				// 2).
				if(RunActive || CrouchActive){
					RunActive = false;
					CrouchActive = true;
					ColliderResize(2);
				}
			}
			// Releasing the down arrow returns to running, unless something is overhead; then the
			// crouch continues.
			if(!Input.GetKey(KeyCode.DownArrow) && CrouchActive && !CrouchColliderDetection){
				RunActive = true;
				CrouchActive = false;
				ColliderResize(1);
			}
			
		}
		
		//Onscreen Run
		if(Input.anyKeyDown && IdleActive){
			// Runs on every platform whatever LevelFinish is; anyKeyDown also counts mouse
			// buttons, so a click or touch leaves idle.
			IdleActive = false;
			GoForward = true;
			RunActive = true;
		}	
		
		//Onscreen Jump
		GameObject jumpbutton = GameObject.Find("__Mobile_Jump_Btn");
		// The button is found by name every frame; a jump needs the pointer over it, a press on
		// this frame, and a running state that is neither blocked nor avoiding.
		if(jumpbutton.gameObject.guiTexture.HitTest(Input.mousePosition) && RunActive && !BlockedActive && !AvoidActive && Input.GetMouseButtonDown(0)){
			RunActive = false;
			JumpActive = true;
			AvoidActive = false;
			BlockedActive = false;
			ColliderResize(1);
			FxSound.audio.PlayOneShot(JumpSound);
			// Swaps the button art by name: a texture named "Jump_OnNormal" would load
			// "_Mobile_UI/Jump_OnHover".
			jumpbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + jumpbutton.guiTexture.texture.name.Replace("_OnNormal","_OnHover")) as Texture2D;
		}
		//Onscreen Jump Avoid
		if(jumpbutton.gameObject.guiTexture.HitTest(Input.mousePosition) && BlockedActive && Input.GetMouseButtonDown(0)){
			// When blocked in super mode, the tap starts a full jump; otherwise it plays the avoid
			// animation.
			if(SuperMode == true){
				GoForward = true;
				JumpActive = true;
				BlockedActive = false;
				ColliderResize(1);
				FxSound.audio.PlayOneShot(JumpSound);
				gameObject.rigidbody.velocity = Vector3.zero;				
			}
			else{
				GoForward = true;
				AvoidActive = true;
				BlockedActive = false;
				ColliderResize(1);
				FxSound.audio.PlayOneShot(JumpSound);
				gameObject.rigidbody.velocity = Vector3.zero;				
			}

				jumpbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + jumpbutton.guiTexture.texture.name.Replace("_OnNormal","_OnHover")) as Texture2D;
			
			
		}	
		//Onscreen Jump Climb
		if(jumpbutton.gameObject.guiTexture.HitTest(Input.mousePosition) && GripActive && Input.GetMouseButtonDown(0)){
			// Tapping jump while hanging starts the climb, like Space does.
			GripActive = false;
			ClimbActive = true;
			ColliderResize(1);
			FxSound.audio.PlayOneShot(JumpSound);
			gameObject.rigidbody.velocity = Vector3.zero;	
			jumpbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + jumpbutton.guiTexture.texture.name.Replace("_OnNormal","_OnHover")) as Texture2D;
		}	
		// Whenever the pointer is off the button, the normal texture is loaded again, which
		// happens on every such frame.
		if(!jumpbutton.gameObject.guiTexture.HitTest(Input.mousePosition)){
			jumpbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + jumpbutton.guiTexture.texture.name.Replace("_OnHover","_OnNormal")) as Texture2D;
		}
		
		//Onscreen Crouch
		GameObject crouchbutton = GameObject.Find("__Mobile_Crouch_Btn");
		// Holding the mouse button over the crouch button crouches while running or crouching.
		if(crouchbutton.gameObject.guiTexture.HitTest(Input.mousePosition)){
			if(RunActive || CrouchActive){
			if(Input.GetKey(KeyCode.Mouse0)){
					RunActive = false;
					CrouchActive = true;
					ColliderResize(2);
					crouchbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + crouchbutton.guiTexture.texture.name.Replace("_OnNormal","_OnHover")) as Texture2D;
					
				}
			}
		}
		// Holding the mouse button anywhere off the crouch button ends the crouch, unless
		// something is overhead; lifting the pointer leaves the crouch to end through its own
		// animation.
		if(!crouchbutton.gameObject.guiTexture.HitTest(Input.mousePosition) && CrouchActive && !CrouchColliderDetection && Input.GetKey(KeyCode.Mouse0)){
				RunActive = true;
				CrouchActive = false;
				ColliderResize(1);
				crouchbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + crouchbutton.guiTexture.texture.name.Replace("_OnHover","_OnNormal")) as Texture2D;
				
		}	
		if(!crouchbutton.gameObject.guiTexture.HitTest(Input.mousePosition)){
					crouchbutton.guiTexture.texture = Resources.Load("_Mobile_UI/" + crouchbutton.guiTexture.texture.name.Replace("_OnHover","_OnNormal")) as Texture2D;
				}		
		#region Code Behind Frames Goes Here
		//Idle Frames
		if(IdleActive){

			// Idle loops 29 frames at 0.4 per update, so each sprite lasts two or three updates.
			renderer.material.mainTexture = IdleFrames[Mathf.FloorToInt(IdleFrameIndex)] as Texture2D;
			IdleFrameIndex+= 0.4f;
			if(IdleFrameIndex >= 29){
				IdleFrameIndex = 0;
			}
		}
		
		//Run,Avoid and Jump Forward Movement
		if(GoForward){
			if(RunActive || CrouchActive || JumpActive || AvoidActive){
			// Moves along the local left axis at PlayerSpeed units per second; fall, hit, grip,
			// climb and blocked states do not move.
			transform.Translate(Vector3.left *PlayerSpeed *Time.deltaTime);
				
				// At or below 0.52 the body is snapped to 0.521747, the same ground height the
				// collision handlers use, with the standing capsule.
				if(gameObject.transform.position.y <= 0.52f){
					ColliderResize(1);
					gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
				}				
			
			GameObject percent = GameObject.Find("Percent");
				// The bar and the percent move at independent rates, so the text jumps to 100%
				// when the bar crosses 0.15; after 40 seconds of movement the counter alone reads
				// 66.
				if(LevelPercentxPos >= 0.15f){
					LevelPercent = 100;
					percent.guiText.text = "100%";
				}
				else{
				GameObject leveldistance = GameObject.Find("Level_Progress_Bar");
				// The bar advances 0.0025 per second in x while y stays at -0.008.
				leveldistance.transform.position = new Vector3(leveldistance.transform.position.x + 0.0025f * Time.deltaTime,-0.008f,0);
				LevelPercentxPos = leveldistance.transform.position.x;
				
				percent.guiText.text = Mathf.FloorToInt(LevelPercent).ToString() + "%";
				LevelPercent+= 1.65f * Time.deltaTime;
				} 
			}
		}
		
		// Everything below is skipped while the pause menu is open; input and forward movement
		// above still run.
		if(Game_Level_Manager.Instance.PauseMenuActive){
			return;
		}
		// The super mode effect shows only while running; once the level is finished it keeps its
		// last state.
		if(SuperMode && !Game_Level_Manager.Instance.LevelFinish){
			if(RunActive){
				SuperModeEffect.active = true;
			}
			else{
				SuperModeEffect.active = false;
			}
		}
		
		if(!Game_Level_Manager.Instance.LevelFinish){
			if(RunActive){
				DustEffect.active = true;
			}
			else{
				DustEffect.active = false;
			}
		}
		
		// The wrap check runs before drawing so the index stays in range; normal and super share
		// RunFrameIndex, so an index of 12 turns into 0 when super mode starts.
		if(RunActive){
			if(!SuperMode){
			if(RunFrameIndex >= 16){
				RunFrameIndex = 0;
			}
			
			renderer.material.mainTexture = RunFrames[Mathf.FloorToInt(RunFrameIndex)] as Texture2D;
			RunFrameIndex+= 0.8f;
			}
			else{
				if(RunFrameIndex >= 10){
				RunFrameIndex = 0;
				}
				renderer.material.mainTexture = SuperRunFrames[Mathf.FloorToInt(RunFrameIndex)] as Texture2D;
				RunFrameIndex+= 0.8f;
				// The trail loops 11 frames at 0.4 per update, separate from the run index.
				if(SuperModeTrailFrameIndex >= 11){
					SuperModeTrailFrameIndex = 0;
				}
				SuperModeEffect.renderer.material.mainTexture = SuperModeEffectFrames[Mathf.FloorToInt(SuperModeTrailFrameIndex)] as Texture2D;
				SuperModeTrailFrameIndex+= 0.4f;
			}
		}
		
		if(JumpActive){
			if(!SuperMode){
				// Steps of 0.5 are exact in binary, so the equality checks at 7 and 30.5 each
				// match one update: an upward force of 550 after 14 updates and a downward 700
				// after 61.
				if(JumpFrameIndex < 40){
					renderer.material.mainTexture = JumpFrames[Mathf.FloorToInt(JumpFrameIndex)] as Texture2D;
					JumpFrameIndex+= 0.5f;	
				}
				if(JumpFrameIndex == 7){
					gameObject.rigidbody.AddForce(Vector3.up *550);
				}	
				if(JumpFrameIndex == 30.5f){
					gameObject.rigidbody.AddForce(-Vector3.up *700);
				}	
								
				// From index 15 to 35 the tucked capsule (shape 3) is used, and the standing one
				// after that; the jump itself ends on Ground contact, which resets the index.
				if(JumpFrameIndex >= 15 && JumpFrameIndex <= 35){
					ColliderResize(3);
				}
				if(JumpFrameIndex > 35){
					ColliderResize(1);
				}			
				if(JumpFrameIndex > 40){
					renderer.material.mainTexture = JumpFrames[40] as Texture2D;
				}
			}
			else{
				// Super jump uses stronger forces (900 up at 7, 1000 down at 22.5), a shorter tuck
				// (10 to 25) and 35 frames.
				if(JumpFrameIndex < 35){
					renderer.material.mainTexture = SuperJumpFrames[Mathf.FloorToInt(JumpFrameIndex)] as Texture2D;
					JumpFrameIndex+= 0.5f;	
				}
				if(JumpFrameIndex == 7){
					gameObject.rigidbody.AddForce(Vector3.up *900);
				}	
				if(JumpFrameIndex == 22.5f){
					gameObject.rigidbody.AddForce(-Vector3.up *1000);
				}	
								
				if(JumpFrameIndex >= 10 && JumpFrameIndex <= 25){
					ColliderResize(3);
				}
				if(JumpFrameIndex > 25){
					ColliderResize(1);
				}			
				if(JumpFrameIndex > 35){
					renderer.material.mainTexture = SuperJumpFrames[35] as Texture2D;
				}
			}
		}
		
		if(CrouchActive){
			// The second linecast is ORed with the first, so either one hitting marks the space
			// overhead as blocked.
			if(Physics.Linecast (CrouchLinecastStartA.transform.position,CrouchLinecastEndA.transform.position)){
				CrouchColliderDetection = true;
			}
			else{
				CrouchColliderDetection = false;
			}
			if(CrouchColliderDetection || Physics.Linecast (CrouchLinecastStartB.transform.position,CrouchLinecastEndB.transform.position)){
				CrouchColliderDetection = true;
			}
			else{
				CrouchColliderDetection = false;
			}			
		
			if(!SuperMode){
				if(CrouchFrameIndex <= 15){
					renderer.material.mainTexture = CrouchFrames[Mathf.FloorToInt(CrouchFrameIndex)] as Texture2D;
					CrouchFrameIndex+= 0.8f;	
				}	
				
				// After about 19 updates the index reaches 15.2; with nothing overhead the crouch
				// ends into running, otherwise the animation loops from 0.
				if(CrouchFrameIndex >= 15 && !CrouchColliderDetection){
					ColliderResize(1);
					CrouchActive = false;
					RunActive = true;
					RunFrameIndex = 0;
					CrouchFrameIndex = 0;
				}
				if(CrouchFrameIndex >= 15 && CrouchColliderDetection){
					CrouchFrameIndex = 0;
				}
			}
			else{
					if(CrouchFrameIndex <= 9){
					renderer.material.mainTexture = SuperCrouchFrames[Mathf.FloorToInt(CrouchFrameIndex)] as Texture2D;
					CrouchFrameIndex+= 0.8f;	
				}	
				
				// In super mode the index is reset on every pass past 9, and the crouch ends once
				// nothing is overhead.
				if(CrouchFrameIndex >= 9 && !CrouchColliderDetection){
					ColliderResize(1);
					CrouchActive = false;
					RunActive = true;
					RunFrameIndex = 0;
				}
				if(CrouchFrameIndex >= 9){
					CrouchFrameIndex = 0;
				}					
			}
		}
		
		if(AvoidActive){
			if(!SuperMode){
				if(AvoidFrameIndex <= 18){
					renderer.material.mainTexture = AvoidFrames[Mathf.FloorToInt(AvoidFrameIndex)] as Texture2D;
					AvoidFrameIndex+= 0.8f;	
				}				
				// The avoid animation plays once, then every state flag except GoForward is
				// cleared and running resumes.
				if(AvoidFrameIndex >= 18){
					AvoidFrameIndex = 0;
					RunActive = true;
					JumpActive = false;
					AvoidActive = false;
					CrouchActive = false;
					GripActive = false;
					ClimbActive = false;
					FallActive = false;
					HitActive = false;
					BlockedActive = false;		
				}
			}else{
				if(AvoidFrameIndex <= 16){
					renderer.material.mainTexture = SuperAvoidFrames[Mathf.FloorToInt(AvoidFrameIndex)] as Texture2D;
					AvoidFrameIndex+= 0.8f;	
				}				
				if(AvoidFrameIndex >= 16){
					AvoidFrameIndex = 0;
					RunActive = true;
					JumpActive = false;
					AvoidActive = false;
					CrouchActive = false;
					GripActive = false;
					ClimbActive = false;
					FallActive = false;
					HitActive = false;
					BlockedActive = false;		
				}					
			}
		}	
		
		if(FallActive){
			renderer.material.mainTexture = FallFrames[Mathf.FloorToInt(FallFrameIndex)] as Texture2D;
			FallFrameIndex+= 0.8f;	
			
			// A fall lasts 61 frames, about 77 updates, then the standing capsule returns and
			// running resumes.
			if(FallFrameIndex >= 61){
				FallFrameIndex = 0;
				ColliderResize(1);
				FallActive = false;
				GoForward = true;
				RunActive = true;
			}
		}	
		
		if(HitActive){
			renderer.material.mainTexture = HitFrames[Mathf.FloorToInt(HitFrameIndex)] as Texture2D;
			HitFrameIndex+= 0.8f;	
			
			// After 100 frames (125 updates), ColliderTag picks the follow-up: Climb turns off
			// collider and gravity and hangs at the grip point, Crouch moves on in a crouch.
			if(HitFrameIndex >= 100){
				HitFrameIndex = 0;
				if(ColliderTag == "Climb"){
				gameObject.collider.enabled = false;
				gameObject.rigidbody.useGravity = false;
				HitActive = false;	
				GripActive = true;
				}
				if(ColliderTag == "Crouch"){
				GoForward = true;	
				HitActive = false;	
				CrouchActive = true;			
				}
			}
		}
		
		if(GripActive){
			// Moves at most 0.9 units per update toward the grip point; once there it shows the
			// first climb frame.
			if(gameObject.transform.position != GripLocation.transform.position){
				gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,GripLocation.transform.position, 0.9f);
			}
			else{
				gameObject.transform.position = GripLocation.transform.position;
					// Outside super mode the grip holds until a jump input; super mode goes
					// straight into the climb.
					if(!SuperMode){
					renderer.material.mainTexture = ClimbFrames[0] as Texture2D;
					}
					else{
					renderer.material.mainTexture = SuperClimbFrames[0] as Texture2D;
					GripActive = false;
					ClimbActive = true;
					}
			} 
		}
		
		if(ClimbActive){
			if(!SuperMode){
			renderer.material.mainTexture = ClimbFrames[Mathf.FloorToInt(ClimbFrameIndex)] as Texture2D;
				ClimbFrameIndex+= 0.8f;	
			
				// Each update covers 2% of the remaining distance, so after the roughly 74 updates
				// of the animation about 22% is left, and then the body snaps to StandLocation.
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,StandLocation.transform.position,0.02f);
			
			if(ClimbFrameIndex >= 59){
				ColliderResize(1);
				gameObject.collider.enabled = true;
				gameObject.rigidbody.useGravity = true;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.transform.position = StandLocation.transform.position;
				GoForward = true;
				RunActive = true;
				ClimbActive = false;
				ClimbFrameIndex = 0;
				
				// Both markers are destroyed so that the next Climb contact must look up fresh
				// ones.
				Destroy(GripLocation);
				Destroy(StandLocation);
			}
			}
			else{
			renderer.material.mainTexture = SuperClimbFrames[Mathf.FloorToInt(ClimbFrameIndex)] as Texture2D;
				ClimbFrameIndex+= 0.8f;	
			
				// Super climb covers 2.5% per update over about 45 updates, leaving roughly 32%
				// before the snap.
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,StandLocation.transform.position,0.025f);
			
			if(ClimbFrameIndex >= 36){
				ColliderResize(1);
				gameObject.collider.enabled = true;
				gameObject.rigidbody.useGravity = true;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.transform.position = StandLocation.transform.position;
				GoForward = true;
				RunActive = true;
				ClimbActive = false;
				ClimbFrameIndex = 0;
				
				Destroy(GripLocation);
				Destroy(StandLocation);
			}				
			}
		}
		
		if(ArrestedActive){
			renderer.material.mainTexture = ArrestedFrames[Mathf.FloorToInt(ArrestedFrameIndex)] as Texture2D;
			ArrestedFrameIndex+= 0.8f;	
			// The index is clamped, so the last arrested frame repeats.
			if(ArrestedFrameIndex >= 23){
				ArrestedFrameIndex = 23;
			}
		}	
		#endregion
		#region Super Mode Timer
		if(SuperMode){
			// Advances only while not paused, because the pause gate returns before this point.
			SuperModeTimer += Time.deltaTime;
			if(SuperModeTimer > 10){
				SuperMode = false;	
				SuperModeTimer = 0;
				PlayerSpeed = 25;
				SuperModeEffect.active = false;
			}			
		}
		#endregion
		
	}
	
	void OnCollisionExit(Collision collision){
		// While the collider is off during grip and climb, this check is skipped.
		if(gameObject.collider.enabled){
			if(collision.collider.tag == "Climb"){
				// Leaving a Climb surface above y 12 outside airborne or hit states sends the body
				// straight down at 35 units per second.
				if(gameObject.transform.position.y >= 12 && !AvoidActive && !JumpActive && !FallActive && !HitActive){
					ColliderResize(1);
					gameObject.rigidbody.velocity = -Vector3.up *35;
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {	
		if(Game_Level_Manager.Instance.LevelFinish){
			return;
		}
		// Only the first contact point is checked; its otherCollider tag picks the reaction.
		ContactPoint contact = collision.contacts[0];
		if(!IdleActive){
			// Landing on Ground mid-jump clears every state, snaps to ground height and resumes
			// running with the jump index reset.
			if(JumpActive && contact.otherCollider.tag == "Ground"){
				ColliderResize(1);
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
				RunActive = true;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				JumpFrameIndex = 0;
			}
		}
		if(contact.otherCollider.tag == "Waiter"){
			// Disabling the other collider stops the same Waiter from hitting again.
			contact.otherCollider.collider.enabled = false;
			// Nothing is counted while the shield is active or in super mode; the shield is spent
			// either way.
			if(!ShieldModeEffect.active && SuperMode == false){
			Game_Level_Manager.Instance.MAC.HitCounter +="A";
			}
			ShieldModeEffect.active = false;
			if(!SuperMode){
				GoForward = false;
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = true;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
				ColliderResize(2);
				contact.otherCollider.collider.enabled = false;
				// Outside super mode the player falls with the short capsule and is pushed along
				// +x at 12.
				gameObject.rigidbody.velocity = -Vector3.left *12;
				FxSound.audio.PlayOneShot(HitSound);
			}
		}
		if(contact.otherCollider.tag == "Blocker"){
			// The Blocker is disabled on contact; a jumping player is also dropped to ground
			// height.
			contact.otherCollider.collider.enabled = false;
			ColliderResize(1);
		if(JumpActive){	
			ColliderResize(1);
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
		}
			
			// Standing or running outside super mode stops in the blocked state with a static
			// texture; jumping, or any super mode contact, turns into an avoid.
			if(!SuperMode && !JumpActive){
				ColliderResize(1);
				GoForward = false;
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = true;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;

				gameObject.rigidbody.velocity = Vector3.zero;
				
				gameObject.renderer.material.mainTexture = BlockedNormalMode;
			}
			if(!SuperMode && JumpActive){
				ColliderResize(1);
				RunActive = false;
				JumpActive = false;
				AvoidActive = true;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
			}
			if(SuperMode == true){
				ColliderResize(1);
				RunActive = false;
				JumpActive = false;
				AvoidActive = true;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
			}
		}
		
		
		if(contact.otherCollider.tag == "Climb"){
			// Grip and stand markers are found by renaming the collider object, e.g.
			// "Wall_Collider" gives "Wall_Grip" and "Wall_Stand"; if either is missing the state
			// is left alone.
			GripLocation = GameObject.Find(contact.otherCollider.gameObject.name.Replace("Collider","Grip"));
			StandLocation = GameObject.Find(contact.otherCollider.gameObject.name.Replace("Collider","Stand"));

			ColliderTag = "Climb";
			// A non-jumping hit outside super mode bounces back along Vector3.left at 8 and plays
			// the hit animation, which then leads into the grip.
			if(SuperMode == false &&!JumpActive && GripLocation != null && StandLocation != null){
				GoForward = false;
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = true;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
				ColliderResize(1);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
				gameObject.rigidbody.velocity = Vector3.left *8;
				FxSound.audio.PlayOneShot(HitSound);
				if(!ShieldModeEffect.active){
				Game_Level_Manager.Instance.MAC.HitCounter +="A";
				}
				ShieldModeEffect.active = false;
			}
			// Jumping into the wall, or any super mode contact, hangs straight at the grip point
			// with collider and gravity off.
			if(SuperMode == false && JumpActive && GripLocation != null && StandLocation != null){
				GoForward = false;
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = true;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
				ColliderResize(1);
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.collider.enabled = false;
				gameObject.rigidbody.useGravity = false;
				transform.position = GripLocation.transform.position;
			}
			if(SuperMode && GripLocation != null && StandLocation != null){
				GoForward = false;
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = false;
				GripActive = true;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
				ColliderResize(1);
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.collider.enabled = false;
				gameObject.rigidbody.useGravity = false;
				transform.position = GripLocation.transform.position;
			}
		}
		
		
		if(contact.otherCollider.tag == "Crouch"){
		// Recorded so that the hit animation ends in a crouch.
		ColliderTag = "Crouch";
			if(!ShieldModeEffect.active && SuperMode == false){
			Game_Level_Manager.Instance.MAC.HitCounter +="A";
			}
			ShieldModeEffect.active = false;
			// Outside super mode the player is hit and pushed back; in super mode the crouch
			// starts at once without a hit.
			if(!SuperMode){
			ColliderResize(2);
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
			GoForward = false;
			RunActive = false;
			JumpActive = false;
			AvoidActive = false;
			CrouchActive = false;
			GripActive = false;
			ClimbActive = false;
			FallActive = false;
			HitActive = true;
			BlockedActive = false;
			RunFrameIndex = 0;
			CrouchFrameIndex = 0;
			JumpFrameIndex = 0;
			gameObject.rigidbody.velocity = Vector3.left *8;
			FxSound.audio.PlayOneShot(HitSound);
			}
			else{
				ColliderResize(2);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,0.521747f,gameObject.transform.position.z);
				RunActive = false;
				JumpActive = false;
				AvoidActive = false;
				CrouchActive = true;
				GripActive = false;
				ClimbActive = false;
				FallActive = false;
				HitActive = false;
				BlockedActive = false;
				RunFrameIndex = 0;
				CrouchFrameIndex = 0;
				JumpFrameIndex = 0;
			}
		}
	}
	
	/// <summary>
	/// Shape 1 is standing (height 17.03, center z 1.3), shape 2 crouched (12.5, z 2.3) and shape 3
	/// the jump tuck (17.03, z -1.3); other values leave the capsule unchanged.
	/// </summary>
	public void ColliderResize(int index){
		CapsuleCollider Col = GetComponent<CapsuleCollider>();
		
		if (index == 1){
			Col.center = new Vector3 (-0.8f, 0f, 1.3f);
			Col.height = 17.03f;
		}
			if (index == 2){
			Col.center = new Vector3 (-0.3f, 0f, 2.3f);
			Col.height = 12.5f;
		}
		if (index == 3){
			Col.center = new Vector3 (-0.3f, 0f, -1.3f);
			Col.height = 17.03f;
		}
	}
	void OnTriggerEnter(Collider other) {
			string alphaNumLib = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789!@$?_-";
		
				// Triggers whose names contain none of the six listed product names add one
				// character to __Sval.
				if(!other.gameObject.name.Contains("__Items_Product_12") && !other.gameObject.name.Contains("__Items_Product_01") && !other.gameObject.name.Contains("__Items_Product_07") && !other.gameObject.name.Contains("__Items_Product_02") && !other.gameObject.name.Contains("__Items_Product_11") && !other.gameObject.name.Contains("__Items_Product_10"))
				{
				// Random.Range with int bounds excludes the upper bound, so the index stays within
				// the string.
				Game_Level_Manager.Instance.MAC.__Sval += alphaNumLib.Substring(Random.Range(0,alphaNumLib.Length),1);
				print("My Score Str = " + Game_Level_Manager.Instance.MAC.__Sval);			
				}
				}
}
