using UnityEngine;

// Menu state shared by the menu screens, the dock and the web services
public class Main_Menus : MonoBehaviour {
	
	public static Main_Menus Instance;
	
	// Current menu screen group (e.g. GS_07_Grp)
	public string CurrentMenuState = string.Empty;
	
	// User registration
	public string UserName = string.Empty;
	public string UserCIN = string.Empty;
	public string UserTel = string.Empty;
	public string UserMail = string.Empty;
	
	// Ranking
	public string[] RankedUserData;
	public string[] RankedUserName;
	public string[] RankedUserScore;
	public int RankedUserNbr;
	public int RankedUserWindowsIndex;
	public Object[] RankedUserFbAvatar;
	
	void Awake () {
		// Scripts that read Instance before this Awake runs see null, and a later Main_Menus
		// replaces it.
		Instance = this;
	}
}
