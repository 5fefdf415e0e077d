/*									Game Core Manager Script
 * 
 * 					use for all action about game progress calculation, 
 * 					progress management and game logic set up,
 * 					scene passage and all data management
 */

using UnityEngine;
using System.Collections;

// Main System Class

public class Game_Core_Manager : MonoBehaviour {
	
	// referencing system data structure 
	public struct MAC_Data_Struct
	{
		public string 	UserFbID;
		
		// User Hash Decrypt System
		public int		M; internal object __M;
		public int 		A; internal object __A;
		public int 		C; internal object __C;
		
		// Game Data
		public int 		Score;
		public string	__Sval;
		public int		Level;
		public string	__Lval;
		public float	Timer;
		public string	__Tval;
		public string	HitCounter;
		public string	__Hval;
		
		// Bonus Level 
		public string	HoldBonusCode;
		public string	HoldBonusInvitation;
	}
	
	//////////////////////////////////////////////////////	
	// MAC_Data_Struct is use for referencing all major data of the game, accessible for   //
	// security measure. This will avoid losing any data due to the re-instantiation       //
	// process. Game date is kept secured here for the webservice, hacking prevention and   //
	// all real time game interaction.				        //
	/////////////////////////////////////////////////////////////////////////////////////////
	
	// Global Variables
	
	// Instance of core manager
	public static Game_Core_Manager Instance;
	// Data struct object for data control
	public MAC_Data_Struct MAC;
	
	// Used to determine between MainMenu and EndGame menu display
	public string 		MenuDisplay = "LevelsScreen";
	
	// Volume control
	public float 		AmbientSoundVolume = 1;
	public float		FxSoundVolume = 1;
	public bool			AmbientSoundMute = false;
	public bool			FxSoundMute = false;

	void Awake() 
	{
		Instance = this;
		
		// This object should never be destroyed in the game
		DontDestroyOnLoad(gameObject);
		
		// initial obj value (will be overwritten when loaded (e.g. instantiate a new scene))
		MAC.UserFbID = "null";
				
		// Fetch values from gameobject (tag) 
		GameObject MAC_Value = GameObject.FindWithTag("MACR1");
		// These tagged objects' names must be integers: a missing object gives a
		// NullReferenceException, a non-numeric name a FormatException. Each value and its boxed
		// copy are set together because MAC_Cascade returns 0 once they differ.
		MAC.__M = MAC.M = int.Parse(MAC_Value.name);
		
		MAC_Value = GameObject.FindWithTag("MACR2");
		MAC.__A = MAC.A = int.Parse(MAC_Value.name);
		
		MAC_Value = GameObject.FindWithTag("MACR3");
		MAC.__C = MAC.C = int.Parse(MAC_Value.name);
		
	}
		
	// Use this for initialization
	void Start () 
	{
		// No fps rate worries
		Application.targetFrameRate = 100;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
#region Hash Protocol
///////////////////////////////////////////////
// Crypted Custom String Message Wave One	 //
///////////////////////////////////////////////
	public string MAC_WaveOne(string value)
	{
		// Gives null unless value contains "MAC", and every "MAC" is removed. The output is a fill
		// count n from 1 to 8 (Random.Range excludes 9), then four code digits per remaining char,
		// each followed by n random fillers, then n closing letters. One char with n = 2 gives 1 +
		// 4 * 3 + 2 = 15 chars.
		string CryptedValue = null;
		
		int RandomFillNbr = Random.Range(1,9);
		string alphaNumLib = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789!@$?_-";
		string partALib = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ";
			
		int[] WaveOneTab = new int[value.Length];
		string[] WaveTwoTab = new string[value.Length];
		
		if ( value.Contains ("MAC") == true)
		{ 
			value = value.Replace("MAC", string.Empty);
			
			for (int i = 0; i < value.Length; i++) 
			{
				bool verif = false; int verifVal;
				verif = int.TryParse(value.Substring(i, 1), out verifVal);
				
				// A non-digit char keeps the default 0, so it encodes like the digit 0.
				if (verif)
				{
					WaveOneTab[i] = int.Parse(value.Substring(i, 1));
				}
				else
				{
				}
			}
			
			GameObject Salt = GameObject.FindWithTag("MACK");
			int saltVal = int.Parse(Salt.name);
			
			Salt = GameObject.FindWithTag("MACS");
			string saltSfx = Salt.name;
			
			for (int i = 0; i < value.Length; i++)
			{
				string partCSaltSfx = saltSfx;
				
				int partCSaltVal = WaveOneTab[i] - saltVal;
				// The salt pattern's "00" becomes |digit - salt|. With pattern 1002 and salt 50,
				// digit 7 gives 1432, and MAC_WaveTwo reads 50 - 43 = 7. Only digits not above the
				// salt come back unchanged.
				partCSaltSfx = partCSaltSfx.Replace("00", Mathf.Abs(partCSaltVal).ToString());
				
				bool verif2 = false; int verif2Val;
				verif2 = int.TryParse(partCSaltSfx, out verif2Val);
				if (verif2)
				{
					WaveOneTab[i] = int.Parse(partCSaltSfx);
				}
				else
				{
				}
			}
			
			for (int i = 0; i < value.Length; i++)
			{
				// Each code needs at least four digits or Substring throws. Only the first four
				// are written.
				for (int p = 0; p < 4; p++)
				{
					string PartTabVal = WaveOneTab[i].ToString();
					WaveTwoTab[i] += PartTabVal.Substring(p, 1);
					
					for (int f = 0; f < RandomFillNbr; f++)
					{
						// Generate String with MAC index one and two 
						// return a key for decryption
						WaveTwoTab[i] += alphaNumLib.Substring(Random.Range(0, alphaNumLib.Length), 1);				
					}
				}
			}
			
			CryptedValue = RandomFillNbr.ToString();
			
			for (int j = 0; j < WaveTwoTab.Length; j++)
			{
				CryptedValue += WaveTwoTab[j];
			}
			
			for (int k = 0; k < RandomFillNbr; k++)
			{
				// Generate fill nbr for cade index two
				CryptedValue += partALib.Substring(Random.Range(0, partALib.Length), 1);	
			}
			
			// Tool for value verification
			print("Crypted Value MAC Wave One : " + CryptedValue);
		}
		else
		{
			print(value + " is No Authentic MAC Wave One ");
		}
		
		return CryptedValue;
	}
///////////////////////////////////////////////////
	
///////////////////////////////////////////////
// Decrypted Custom String Message Wave Two	 //
///////////////////////////////////////////////
	public string MAC_WaveTwo(string value)
	{
		string DecryptedValue = string.Empty;
		
		int RandomFillNbr = 0;
		int TabLength = 0;
		
		// This reverses MAC_WaveOne. It gives an empty string for empty input or a non-digit first
		// char, and null when no group passes. Input shorter than its fill count plus one throws.
		if( value.Length > 0 && int.TryParse(value.Substring(0,1), out RandomFillNbr) )
 		{
			value = value.Substring(1, value.Length - 1);
		
 			value = value.Substring(0, value.Length - RandomFillNbr);

 			// This keeps every (n + 1)th char, the ones MAC_WaveOne wrote before each run of n
 			// fillers.
 			for (int i = 0; i < value.Length; i++) 
 			{
 				TabLength++;
 				DecryptedValue += value.Substring(i, 1);

 				// Value in Array ==> 0-1-2-3-4-5-(6)-7-8-9-10-11-12-(13)
 				// Index +4 = 0-1-2-3-(4)-5-6-7-8-9-10-11-12-13-(14)
 				i = i + RandomFillNbr; // ex RandomFillNbr = 2, First index = 0 then move 2 extend, index 3
 			}

			// Only slots 0, 4, 8... are filled. The picked count must be a multiple of four, or
			// the last Substring throws.
			string[] VerificationTab = new string[TabLength];

			for (int i = 0; i < VerificationTab.Length; i+=4) 
 			{
 				VerificationTab[i] = DecryptedValue.Substring(i, 4);
 			}

 			// WaveOne WaveTwo MAC
			DecryptedValue = null;
					
			GameObject Salt = GameObject.FindWithTag("MACK"); int saltVal = int.Parse(Salt.name);
			Salt = GameObject.FindWithTag("MACS"); string saltSfx = Salt.name;
					
 			for (int i = 0; i < VerificationTab.Length; i+=4)
 			{
				bool verify2 = false; int verify2Val;
				verify2 = int.TryParse(VerificationTab[i].Substring(1, 2), out verify2Val);
					
				if (verify2)
				{
					// Groups whose outer chars don't match the salt pattern's first and fourth
					// chars are dropped without notice.
					if( VerificationTab[i].Substring(0,1) == saltSfx.Substring(0,1) && 
						VerificationTab[i].Substring(3,1) == saltSfx.Substring(3,1))
					{
						int partTabStr = int.Parse(VerificationTab[i].Substring(1, 2));
						DecryptedValue += (saltVal - partTabStr).ToString();
					}
					else
					{
					}
				}
				else
				{
				}
 			}
		}
		
		else
		{
		}
		
		// Tool for value verification
		print("Decrypted Value MAC Wave Two: " + DecryptedValue);
		
		return DecryptedValue;
	}
///////////////////////////////////////////////////

// Cascade MAC Security	
///////////////////////////////////////////////
//   Custom MAC Cascade Validation protocol	 //
///////////////////////////////////////////////
	public int MAC_Cascade(int initialVal, int index)
	{
		int result = 0;
		result = initialVal;
		
		// A boxed int's hash code is its value, so this fails when M, A or C changed without its
		// copy.
		if(MAC.__M.GetHashCode() != MAC.M || 
		   MAC.__A.GetHashCode() != MAC.A ||
		   MAC.__C.GetHashCode() != MAC.C)
		{
			return 0;
		}
		
		int Multiplier = MAC.M;
		int Adder = MAC.A;
		int Soustracter = MAC.C;

		// Cascade MAC protocol
		if(index == 1)
		{						
			// Index 1 encodes and index 2 decodes. With M = 3, A = 5, C = 2, 10 becomes 33 and
			// then 10 again. Any other index returns initialVal.
			result = initialVal * Multiplier + Adder - Soustracter;
		}
		
		if(index == 2)
		{
			result = initialVal + Soustracter;
			result = result - Adder;
			// Integer division truncates, so only values made by index 1 come back exact. M = 0
			// throws here.
			result = result / Multiplier;
		}
		
		return result;
	}
///////////////////////////////////////////////////

#endregion
	
#region Webservice 
////////////////////////
  // USER REGISTRATION //
////////////////////////
	public void InscriptionWebService()
	{
		WWWForm form = new WWWForm();
		form.AddField("id", Instance.MAC.UserFbID);
		form.AddField("name", Main_Menus.Instance.UserName);
		form.AddField("cin", Main_Menus.Instance.UserCIN);
		form.AddField("tel", Main_Menus.Instance.UserTel);
		form.AddField("mail", Main_Menus.Instance.UserMail);
		
		new WWW("https://game-backend.example/servicemobile/inscrir.php", form);
		// We are ignoring the return variable since we're nop interested in success / failure.
	}
////////////////////////
 // DATA VERIFICATION // 
////////////////////////
	public IEnumerator UpdateScoreWebService()
	{
		bool 	sVerif = false; // Score Check
		bool	tVerif = false; // Time Check
		bool	lVerif = false; // Level Check
		
		int		levelIndex = 0;
		int		t = 0; // Centisecondes
		
		
		int		intChecker; // intChecker
		int bonusInvitation;
		
		// A missing or non-numeric invitation bonus counts as 0. The score check needs Score = 100
		// per __Sval char + bonus, so 12 chars and a 150 bonus need 1350. BonusVerification
		// appends 10 chars with its 1000 points to keep this true.
		if(int.TryParse(MAC.HoldBonusInvitation, out intChecker))
		{
			bonusInvitation = int.Parse(MAC.HoldBonusInvitation);
		}
		else
		{
			bonusInvitation = 0;
		}
		
		// Score Data Variable Verification
		if(Game_Level_Manager.Instance.MAC.Score == ( Game_Level_Manager.Instance.MAC.__Sval.Length  * 100 ) + bonusInvitation )
		{
			GameObject score = GameObject.Find("HUD_Score");
			MAC.__Sval = score.ToString();
			sVerif = true;
			MAC.HoldBonusInvitation = "0";
			
			print("Score Data Security : OK");
		}
		
		// Level Data Variable Verification
		if(Application.loadedLevelName == "Level_01")
		{
			levelIndex = 1;
			lVerif = true;
		}
		if(Application.loadedLevelName == "Level_02")
		{
			levelIndex = 2;
			lVerif = true;
		}
		if(Application.loadedLevelName == "Level_03")
		{
			levelIndex = 3;
			lVerif = true;
		}
		if(Application.loadedLevelName == "Level_04")
		{
			levelIndex = 4;
			lVerif = true;
		}
		
		// Time Data Variable Verification
		if(Game_Level_Manager.Instance.MAC.Timer.ToString("00.00", System.Globalization.CultureInfo.InvariantCulture) == Game_Level_Manager.Instance.MAC.__Tval.ToString() )
		{
			// __Tval holds the same "00.00" text, so t is in hundredths: "12.34" gives 12 * 100 +
			// 34 = 1234.
			string chain = Game_Level_Manager.Instance.MAC.__Tval;
			string[] split = chain.Split(new char[] {'.'});
	
			int index = 0;
			string part1 = null;
			string part2 = null;
			
			foreach (string s in split)
			{
				if(s.Trim() != string.Empty && index == 0)
				{
					part1 = s;
				}
				if(index == 1)
				{
					part2 = s;
				}
				index++;
			}
			
			tVerif = true;
			t = (int.Parse(part1) * 100) + int.Parse(part2);
		}
		
		// For Suffix with Score
		GameObject Suffix = GameObject.FindWithTag("MACSF");

		// if all variables are true, user sends his score over to the webservice
		if(sVerif && tVerif && lVerif && Suffix != null)
		{
			// Nothing is sent unless all three checks pass and a MACSF object exists; other scenes
			// leave lVerif false. Each field is MAC_WaveOne(value + suffix name), which is null
			// unless that name contains "MAC".
			WWWForm form = new WWWForm();
			form.AddField("id", MAC_WaveOne(Instance.MAC.UserFbID + Suffix.name));
			form.AddField("score", MAC_WaveOne(Game_Level_Manager.Instance.MAC.Score.ToString() + Suffix.name));
			form.AddField("niv", MAC_WaveOne(levelIndex.ToString() + Suffix.name));
			form.AddField("time", MAC_WaveOne(t.ToString() +  Suffix.name));
			
			WWW score = new WWW("https://game-backend.example/servicemobile/updatescore.php", form);
			yield return score;
			
			print(score.text + " From Score Update ");// Verification Algorithm	
		}
	}
//////////////////////
// ClASSEMENT SCREEN  //
///////////////////////
	public IEnumerator GetRankedUserWebService()
	{
		WWW www = new WWW("https://game-backend.example/service/classement.php");
		yield return www; // - attends la reception du WebService 
		// -- Reception de la chaîne de caractère contenant les données -- //
		string chain = www.text;
		// The reply is id;name;score; triplets with a closing ';', which gives 3k + 1 parts for k
		// users. Empty parts stay null.
		string[] split = chain.Split(new char[] {';'});
		
		Main_Menus.Instance.RankedUserData = new string[split.Length];
		
 		int tabIndex = 0;
		foreach (string s in split)
		{
		    if(s.Trim() != string.Empty)
		    {
		         Main_Menus.Instance.RankedUserData[tabIndex] = s;
		    }
		    tabIndex++;
		}
		// Create Ranked User Array About Core Data setting 
		Main_Menus.Instance.RankedUserNbr = 0;
		// With the closing ';', two users give 7 parts and i = 0, 3. Without it the last user is
		// dropped. An empty reply gives 0.
		for (int i = 0; i < split.Length-3; i+= 3)
		{			
    		Main_Menus.Instance.RankedUserNbr++;
   		}
		// -- Sorted RankedUser NAME -- //
		tabIndex = 0;
    	Main_Menus.Instance.RankedUserName = new string[Main_Menus.Instance.RankedUserNbr];

    	for (int i = 0; i < split.Length-3; i+= 3)
		{			
    	    Main_Menus.Instance.RankedUserName[tabIndex] = 
				Main_Menus.Instance.RankedUserData[i+1].ToString();
    		tabIndex++;
   		}
		// -- Sorted RankedUser SCORE -- //
		tabIndex = 0;
    	Main_Menus.Instance.RankedUserScore = new string[Main_Menus.Instance.RankedUserNbr];

    	for (int i = 0; i < split.Length-3; i+= 3)
		{			
    	    Main_Menus.Instance.RankedUserScore[tabIndex] = 
				Main_Menus.Instance.RankedUserData[i+2].ToString();
    		tabIndex++;
   		}
		// -- Sorted RankedUser IMAGE -- //
		tabIndex = 0;
    	Main_Menus.Instance.RankedUserFbAvatar = new Object[Main_Menus.Instance.RankedUserNbr];

    	// Names and scores are set before the first yield. Avatars then load one at a time, and a
    	// failed one leaves its slot null.
    	for (int i = 0; i < split.Length-3; i+= 3)
		{
    	    WWW picture = new WWW("https://graph.facebook.com/"+ 
				Main_Menus.Instance.RankedUserData[i].ToString() +"/picture?type=small");
            yield return picture;

    	    if(picture.error == null)
            {
                 Main_Menus.Instance.RankedUserFbAvatar[tabIndex] = picture.texture;
            }
    		tabIndex++;
   		}
	}
  
	/// <summary>
	/// This public void updates the ranked user text
	/// </summary>
	public void UpdateRankedUser()
	{
		// Nine rows are shown from RankedUserWindowsIndex on, and row i shows rank index + i + 1.
		for(int i = 0; i < 9; i++)
		{
			if(i+Main_Menus.Instance.RankedUserWindowsIndex < Main_Menus.Instance.RankedUserNbr)
			{
				GameObject tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Avatar");
				tmpMenuScreen_4.guiTexture.texture = 
					Main_Menus.Instance.RankedUserFbAvatar[Main_Menus.Instance.RankedUserWindowsIndex+i] as Texture2D;
			
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Name");
		
				string userName = Main_Menus.Instance.RankedUserName[
					Main_Menus.Instance.RankedUserWindowsIndex+i].ToString();
						
					// Names over 16 chars are cut to 15. A 16-char name stays whole.
					if(userName.Length > 16)
					{
	       				userName = userName.Substring(0, 15);
					}
					tmpMenuScreen_4.guiText.text = userName;
					
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Score");
					tmpMenuScreen_4.guiText.text = Main_Menus.Instance.RankedUserScore[
						Main_Menus.Instance.RankedUserWindowsIndex+i].ToString();
				
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Rank");
					tmpMenuScreen_4.guiText.text = (i+1 + Main_Menus.Instance.RankedUserWindowsIndex).ToString();
			}
			
			// Clear the empty slots
			if(i+Main_Menus.Instance.RankedUserWindowsIndex >= Main_Menus.Instance.RankedUserNbr)
			{
				GameObject tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Avatar");
				// Get the first object and cast it as Texture2D, finally pass it to the tmpMenu avatar tex path
				tmpMenuScreen_4.guiTexture.texture = Resources.Load("Game_Screen_05/Avatar") as Texture2D;
				
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Name");
					tmpMenuScreen_4.guiText.text = string.Empty;
				
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Score");
					tmpMenuScreen_4.guiText.text = string.Empty;
				
				tmpMenuScreen_4 = GameObject.Find("User_"+i+"_Rank");
					tmpMenuScreen_4.guiText.text = string.Empty;
			}
		}
	}	
	
	/// <summary>
		/// This public void Verifies a unique code for getting the secret level
		/// </summary>
	public IEnumerator CodeVerification()
	{
		WWWForm form = new WWWForm();
			form.AddField("id", Instance.MAC.UserFbID);
			form.AddField("code", MAC_WaveOne(Game_Level_Manager.Instance.BonusCode+"MAC"));
		
		GameObject indicator = GameObject.Find("__Ending_Game_Submit_Code_Validity");
		
		// Fetch 
		GameObject validAnswer = GameObject.FindWithTag("MACCT");
		GameObject invalidAnswer = GameObject.FindWithTag("MACCF");
		
		WWW www = new WWW("https://game-backend.example/servicemobile/codeverif.php", form);
		yield return www;
		// A reply that decodes to neither the MACCT nor the MACCF object name, such as a failed
		// request, changes only the wait flag.
		if(MAC_WaveTwo(www.text) == validAnswer.name)
		{
			indicator.guiTexture.texture = Resources.Load("_End_Game/__Ending_Game_Submit_Code_Valide") as Texture2D;
			MAC.HoldBonusCode = "1000";
			
				// The next scene loads only when LevelPercentxPos is at least 0.15. Level_04
				// returns to scene 0 showing the main menu.
				if(Char_Controller.Instance.LevelPercentxPos >= 0.15f)
				{
				if(Application.loadedLevelName == "Level_01")
				{
					Application.LoadLevel("Level_02");
				}
				if(Application.loadedLevelName == "Level_02")
				{
					Application.LoadLevel("Level_03");
				}
				if(Application.loadedLevelName == "Level_03")
				{
					Application.LoadLevel("Level_04");
				}
				if(Application.loadedLevelName == "Level_04")
				{
					Instance.MenuDisplay = "MainMenu";
					Application.LoadLevel(0);
				}
				}
		}
		if(MAC_WaveTwo(www.text) == invalidAnswer.name)
		{
			indicator.guiTexture.texture = Resources.Load("_End_Game/__Ending_Game_Submit_Code_Invalide") as Texture2D;
			MAC.HoldBonusCode = "0";
		}
		
		Game_Level_Manager.Instance.WaitCodeVerification = false;
	}
	
	/// <summary>
	/// This public void Verifies what score to give the player for having invited friends
	/// </summary>
	public IEnumerator BonusVerification()
	{		
		WWW invitation = new WWW("https://game-backend.example/service/invite.php");
		yield return invitation;
		
		string alphaNumLib = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789!@$?_-";
		
		GameObject scoreObj = GameObject.Find("HUD_Score");
		
		int checker;
		
		// Each invitation is worth 50, taken only up to 250, so 3 gives 150. Score is set, not
		// added, and the same value is kept for the score check.
		if(int.TryParse(Instance.MAC_WaveTwo(invitation.text), out checker))
		{
			int invitationBonus = int.Parse(Instance.MAC_WaveTwo(invitation.text)) * 50;
			if(invitationBonus <= 250)
			{
				MAC.HoldBonusInvitation = invitationBonus.ToString();
				Game_Level_Manager.Instance.MAC.Score = invitationBonus;
			}
		}
		
		// The 1000-point bonus adds 10 chars to __Sval so the score check still balances. It is
		// reset to 0 so it applies once.
		if(int.TryParse(MAC.HoldBonusCode, out checker) && MAC.HoldBonusCode == "1000")
		{
			Game_Level_Manager.Instance.MAC.Score += 1000;
			
			for (int i = 0; i < 10; i++)
			{
				Game_Level_Manager.Instance.MAC.__Sval = Game_Level_Manager.Instance.MAC.__Sval + 
				alphaNumLib.Substring(Random.Range(0, alphaNumLib.Length), 1);
			}
			
			scoreObj.guiText.text = Game_Level_Manager.Instance.MAC.Score.ToString();
			MAC.HoldBonusCode = "0";
		}
	}
#endregion
	
}
