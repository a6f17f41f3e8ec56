using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene 0, the splash: HeckSplash with its two Images, and the start's driver that runs StartSplash and
// loads the game scene once the splash is ready.
class SplashScene : MonoBehaviour
{
	public HeckSplash splash;

	void Start()
	{
		splash.StartCoroutine(splash.StartSplash());
	}

	void Update()
	{
		if (splash.isReady)
			SceneManager.LoadSceneAsync(1);
	}

	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject go = new GameObject("HeckSplash");
		HeckSplash splash = go.AddComponent<HeckSplash>();
		splash.heckBg = Image("HeckBg", go.transform, 1);
		splash.splash = Image("Splash", go.transform, 0);
		go.AddComponent<SplashScene>().splash = splash;
	}

	static Image Image(string name, Transform parent, float alpha)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		Image image = go.AddComponent<Image>();
		image.color = new Color(1, 1, 1, alpha);
		return image;
	}
}
