/*
 * Loads the named gameplay scene in place of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class LoadGame : MonoBehaviour {
	
	public void StartGame()
	{
		SceneManager.LoadScene("Free_w.props");
	}

}
