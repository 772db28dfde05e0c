/*
 * Loads the named scene, replacing the current one.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PA_SceneManager : MonoBehaviour
{
	public void LoadLevel(string levelName)
	{

		SceneManager.LoadScene(levelName);
	}
}
