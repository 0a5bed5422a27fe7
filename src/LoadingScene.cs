using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene through a loading scene: GotoScene loads the loading scene, waits there for the
/// given time and then loads the target. IsLoading is true from the call until the target has
/// loaded.
/// </summary>
public class LoadingScene : MonoBehaviour
{
	public static bool IsLoading { get; private set; }

	private string mTargetScene;
	private bool mTargetLoaded;

	public static void GotoScene(string sceneName, string loadingSceneName, float time)
	{
		if (IsLoading)
			return;
		IsLoading = true;
		GameObject go = new GameObject("LoadingScene");
		DontDestroyOnLoad(go);
		go.AddComponent<LoadingScene>().mTargetScene = sceneName;
		SceneManager.LoadScene(loadingSceneName);
		go.GetComponent<LoadingScene>().Invoke("LoadTarget", time);
	}

	private void LoadTarget()
	{
		SceneManager.LoadScene(mTargetScene);
		mTargetLoaded = true;
	}

	// The frame after the target was asked for, it has loaded.
	void Update()
	{
		if (!mTargetLoaded)
			return;
		IsLoading = false;
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		IsLoading = false;
	}
}
