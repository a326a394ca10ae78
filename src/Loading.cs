using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {


	// Update is called once per frame
	void Update () {
        // Waits until scene 3 is fully streamed, and resets timeScale in case a pause left it at
        // 0.
        if (Application.GetStreamProgressForLevel(3) == 1)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("MainGame");
        }
	}
}
