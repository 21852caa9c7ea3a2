/*
 * Runs two splash screens chosen by type. The loading screen preloads the next scene while showing
 * progress, a spinning icon and fading background images. The logo screen loads build index 1
 * after a fixed time. Both hold the scene back with allowSceneActivation until their timer passes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	public Type type;

	[Header ("Loading Scene")]
	public Image loadingIcon;
	public Text percentLoading;
	[System.NonSerialized] public AsyncOperation async;
	float time;
	[Header ("Images Background")]
	public List<Sprite> images;
	public Transform groupImages;
	GameObject im;
	int valueRandom;
	int lastRandom;
	bool spawnImage = true;

	public float speedRotation = 360; // 360 degrees - 1 rotation
	public float timeToSwitchBG = 0.5f; // 0.5s

	[Header ("Logo Scene")]
	public float timeToLoad = 4; // 4s

	//=================================================================================//
	//-------------------------------------Metodos-------------------------------------//
	//=================================================================================//
	void Start ()
	{
		time = 0;

		switch (type)
		{
			case Type.LoadingType:
			LoadingStart();
			break;
			case Type.LogoType:
			LogoStart();
			break;
		}
	}

	void Update ()
	{
		switch (type)
		{
			case Type.LoadingType:
			LoadingUpdate();
			break;
			case Type.LogoType:
			LogoUpdate();
			break;
		}
	}

	void LoadingStart ()
	{
		percentLoading.text = "0%";

		// The ItsNew key decides the target: with it GamePlay loads, and without it Concessionaria
		// loads.
		if(PlayerPrefs.HasKey("ItsNew")) {
            async = SceneManager.LoadSceneAsync("GamePlay");
        } else {
            async = SceneManager.LoadSceneAsync("Concessionaria");
        }

		async.allowSceneActivation = false;
		percentLoading.text = async.progress * 100 + "%";
	}

	void LoadingUpdate ()
	{
		Images();

		percentLoading.text = Mathf.FloorToInt(async.progress * 100) + "%";
		// At 360 degrees per second, the icon makes one clockwise turn each second.
		loadingIcon.rectTransform.localEulerAngles -= new Vector3(0, 0, speedRotation * Time.deltaTime);

		// While activation is held, progress stops at 0.9, so this waits more than 3 further
		// seconds before switching scenes.
		if(async.progress >= 0.9f) {
			time += Time.deltaTime;
			if(time > 3) {
				async.allowSceneActivation = true;
			}
		}
	}

	void Images ()
	{
		if(spawnImage) {
			lastRandom = valueRandom;
			valueRandom = Random.Range(0, images.Count);
			// Drawing the same image again is skipped and retried next frame. Each new image is
			// added on top of the earlier ones.
			if(lastRandom == valueRandom) {
				return;
			}

			im = new GameObject();
			im.transform.SetParent(groupImages, false);
			im.AddComponent<RectTransform>().sizeDelta = new Vector2(2800, 1100);
			im.AddComponent<Image>().sprite = images[valueRandom];
			im.GetComponent<Image>().preserveAspect = true;
			im.AddComponent<CanvasGroup>().alpha = 0;
			spawnImage = false;
		}

		// At a timeToSwitchBG of 0.5, a fade takes 2 seconds, after which another image is picked.
		im.GetComponent<CanvasGroup>().alpha = Mathf.MoveTowards(im.GetComponent<CanvasGroup>().alpha, 1, timeToSwitchBG * Time.deltaTime);
		if(im.GetComponent<CanvasGroup>().alpha == 1) {
			spawnImage = true;
		}
	}

	void LogoStart ()
	{
		async = SceneManager.LoadSceneAsync(1);
		async.allowSceneActivation = false;
	}

	void LogoUpdate ()
	{
		time += Time.deltaTime;
		if(time > timeToLoad) {
			async.allowSceneActivation = true;
		}
	}
}
