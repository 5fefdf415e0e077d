/*
 * On wake, rescales an attached GUI texture's position and size from a 980x735 starting resolution
 * to the current screen. It also sets an attached GUI text's font size to 10 on Android and
 * iPhone.
 */
using UnityEngine;

public class GUI_Resize : MonoBehaviour
{
	// This is the starting screen resolution.
	private int startUpWidthResolution = 980;
	private int startUpHeightResolution = 735;
	
	void Awake()
	{
		if (gameObject.guiTexture)
		{
			float guiTextureWidth = gameObject.guiTexture.pixelInset.width;
			float guiTextureHeight = gameObject.guiTexture.pixelInset.height;

				// For example, an inset x of 98 on a 1960-wide screen becomes 196. Width and
				// height scale by the same factors.
				gameObject.guiTexture.pixelInset = new Rect(gameObject.guiTexture.pixelInset.x * Screen.width / startUpWidthResolution,gameObject.guiTexture.pixelInset.y * Screen.height / startUpHeightResolution,guiTextureWidth * Screen.width / startUpWidthResolution, guiTextureHeight * Screen.height / startUpHeightResolution);					
		}
		
		if (gameObject.guiText)
		{
			if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
			{
				gameObject.guiText.fontSize = 10;
			}
		}
	}
		
	void Start(){}

	void Update(){}
	
	void LateUpdate(){}
	
	void OnInspectorGUI(){}
	
	void OnGUI()
	{
	}
}
