using UnityEngine;
using Utils;

/// <summary>
/// What the first scene holds: starts the game, keeps the shared state and switches the root
/// scene, under which every other scene object lives.
/// </summary>
public class MainController : MonoBehaviour
{
	public static MainController instance;

	public BasePlatform platform;

	public UIFont[] fonts = new UIFont[0];

	public float defaultFixedDeltaTime;

	/// <summary>
	/// The path of the root scene shown now.
	/// </summary>
	public string rootScenePath;

	private GameObject rootScene;

	private Transform audioListenerTarget;

	private AudioListener audioListener;

	void Awake()
	{
		instance = this;
		this.defaultFixedDeltaTime = Time.fixedDeltaTime;
		this.audioListener = new GameObject("AudioListener").AddComponent<AudioListener>();
		this.audioListener.transform.parent = this.transform;
	}

	void Start()
	{
		this.platform = BasePlatform.CreatePlatform();

		DescriptionDatabase.Clear();
		DescriptionDatabase.LoadFromResources("Descriptions");

		Prefs.SetValue("GameLaunchCount", Prefs.GetInt("GameLaunchCount", 0) + 1);
		this.platform.DeleteDirectory(Application.persistentDataPath + "/temp", true);

		this.ChooseLanguage();

		this.SetRootScene("Scenes/IntroScene");
	}

	/// <summary>
	/// The language chosen before, else the one matching the device's language, else English.
	/// </summary>
	private void ChooseLanguage()
	{
		string langId = PlayerPrefs.GetString("Language", null);
		if(langId == null)
		{
			string systemLanguage = this.platform.GetCurrentLanguage();
			LocalizationDescription description = systemLanguage != null ? LocalizationUtils.FindMatchingLocalizationDescriptionFromLangCode(systemLanguage) : null;
			langId = description != null ? description.langId : "English";
		}
		LocalizationUtils.SetCurrentLanguage(langId);
	}

	void LateUpdate()
	{
		if(this.audioListenerTarget != null)
		{
			this.audioListener.transform.position = this.audioListenerTarget.position;
		}
	}

	/// <summary>
	/// Replaces the root scene by the prefab at that path; asking for the scene shown now does
	/// nothing.
	/// </summary>
	public void SetRootScene(string path)
	{
		if(this.rootScene != null && string.Equals(path, this.rootScenePath, System.StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		if(this.rootScene != null)
		{
			Destroy(this.rootScene);
		}
		this.rootScenePath = path;
		this.rootScene = GameObjectDatabase.instance.InstantiateGameObject(path, this.transform);
	}

	public void AttachToRootScene(Transform child)
	{
		child.parent = this.rootScene.transform;
	}

	public GameObject InstantiateGameObjectUnderRootScene(string path)
	{
		return GameObjectDatabase.instance.InstantiateGameObject(path, this.rootScene.transform);
	}

	/// <summary>
	/// The one audio listener follows the target from now on.
	/// </summary>
	public void SetGlobaAudioListenerFollowTarget(Transform target)
	{
		this.audioListenerTarget = target;
	}

	public int GetUILayer()
	{
		return LayerMask.NameToLayer("UI");
	}
}
