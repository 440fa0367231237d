/*
 * Reloads the first of the currently loaded scenes when the ResetObject cross-platform button is
 * pressed.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

[RequireComponent (typeof (GUITexture))]
public class ForcedReset : MonoBehaviour {
	void Update () 
	{
		if (CrossPlatformInputManager.GetButtonDown("ResetObject"))
		{
			SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
		}
	}
}
