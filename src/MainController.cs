using System;
using System.IO;
using UnityEngine;
using Utils;
using Achievements;
using Social;

/// <summary>
/// What the first scene holds: starts the game, keeps the shared state and switches the root
/// scene, under which every other scene object lives.
/// </summary>
public class MainController : MonoBehaviour
{
	public static MainController instance;

	/// <summary>
	/// The descriptions live in static lists, so they are registered once, by the first start.
	/// </summary>
	private static bool descriptionsRegistered;

	public int defaultCoins = 500;
	public string iTuneAppId = "000000000";
	public string androidAppPublicKey = "";
	public string facebookAppId = "000000000000000";
	public string facebookAppNamespace = "game";
	public string facebookOpenGraphObjectURL = "https://game.example/og/";
	public string twitterConsumerKey = "";
	public string twitterConsumerSecret = "";

	public BasePlatform platform;

	public UIFont[] fonts = new UIFont[0];

	public float defaultFixedDeltaTime;

	public GameEvents.EventDispatcher gameEventDispatcher;

	public LocalPlayer localPlayer;

	public SocialPlatformManager socialPlatformManager;

	public FacebookSocialPlatformManager facebookSocialPlatformManager;

	public LeaderboardDescription distanceRunLeaderboardDescription;

	public LeaderboardDescription penguinsSavedLeaderboardDescription;

	/// <summary>
	/// The path of the root scene shown now.
	/// </summary>
	public string rootScenePath;

	private GameObject rootScene;

	private Transform audioListenerTarget;

	private AudioListener audioListener;

	public AchievementManager achievementManager
	{
		get { return this.localPlayer.achievementManager; }
	}

	private string saveFilePath
	{
		get { return Application.persistentDataPath + "/save.dat"; }
	}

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
		this.gameEventDispatcher = new GameEvents.EventDispatcher();

		if(!descriptionsRegistered)
		{
			descriptionsRegistered = true;
			FishPickupGenerator.RegisterDescriptions();
			PowerupGenerator.RegisterDescriptions();
			PenguinDatabase.RegisterPenguins();
			DescriptionDatabase.LoadFromResources("Descriptions");
		}
		this.distanceRunLeaderboardDescription = DescriptionDatabase.FindDescription<LeaderboardDescription>(501);
		this.penguinsSavedLeaderboardDescription = DescriptionDatabase.FindDescription<LeaderboardDescription>(502);

		Prefs.SetValue("GameLaunchCount", Prefs.GetInt("GameLaunchCount", 0) + 1);
		this.platform.DeleteDirectory(Application.persistentDataPath + "/temp", true);

		this.ChooseLanguage();
		AudioUtils.ApplySettings();

		FacebookAccess.Initialize(this.facebookAppId);
		TwitterAccess.Initialize(this.twitterConsumerKey, this.twitterConsumerSecret);

		this.socialPlatformManager = SocialPlatformManager.CreateDefaultSocialPlatformManager();
		this.facebookSocialPlatformManager = new FacebookSocialPlatformManager();
		foreach(SocialPlatformManager manager in new SocialPlatformManager[] {this.socialPlatformManager, this.facebookSocialPlatformManager})
		{
			manager.RegisterLeaderboard(this.distanceRunLeaderboardDescription);
			manager.RegisterLeaderboard(this.penguinsSavedLeaderboardDescription);
		}

		this.LoadGame();

		this.achievementManager.AddRemoteAchievements(this.socialPlatformManager.remoteAchievements);
		this.achievementManager.AddRemoteAchievements(this.facebookSocialPlatformManager.remoteAchievements);
		this.achievementManager.RegisterAchievementListeners(this.gameEventDispatcher);

		foreach(SocialPlatformManager manager in new SocialPlatformManager[] {this.socialPlatformManager, this.facebookSocialPlatformManager})
		{
			manager.Authenticate();
			this.localPlayer.ReportUnreportedHighscore(manager);
		}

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

	/// <summary>
	/// Reads the player and the social managers from the save file; without a readable one the
	/// player starts anew.
	/// </summary>
	private void LoadGame()
	{
		if(File.Exists(this.saveFilePath))
		{
			try
			{
				using(BinaryReader reader = new BinaryReader(File.OpenRead(this.saveFilePath)))
				{
					BinarySaveUtils.currentReadVersion = reader.ReadInt32();
					this.localPlayer = LocalPlayer.CreateFromSaveData(reader);
					this.socialPlatformManager.ReadSaveData(reader);
					this.facebookSocialPlatformManager.ReadSaveData(reader);
				}
				return;
			}
			catch(Exception exception)
			{
				Debug.LogException(exception);
			}
		}
		this.localPlayer = LocalPlayer.CreateDefaultPlayer();
	}

	/// <summary>
	/// Writes the player and the social managers to the save file.
	/// </summary>
	public void SaveGame()
	{
		using(BinaryWriter writer = new BinaryWriter(File.Create(this.saveFilePath)))
		{
			writer.Write(GameConstants.SAVE_VERSION);
			this.localPlayer.WriteSaveData(writer);
			this.socialPlatformManager.WriteSaveData(writer);
			this.facebookSocialPlatformManager.WriteSaveData(writer);
		}
	}

	/// <summary>
	/// The game is saved when the app goes to the background, where it may be closed.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			this.SaveGame();
		}
	}

	public void AddGameEventListener<T>(Action<T> listener) where T : GameEvents.GameEvent
	{
		this.gameEventDispatcher.AddEventListener<T>(listener);
	}

	public void RemoveGameEventListener<T>(Action<T> listener) where T : GameEvents.GameEvent
	{
		this.gameEventDispatcher.RemoveEventListener<T>(listener);
	}

	/// <summary>
	/// Opens the daily reward screen when today's reward is not claimed yet.
	/// </summary>
	public void TryShowingDailyReward()
	{
		this.localPlayer.dailyReward.Update();
		if(!this.localPlayer.dailyReward.claimed)
		{
			this.SetRootScene("Scenes/DailyRewardScene");
		}
	}

	/// <summary>
	/// Stops the music sources there are now.
	/// </summary>
	void StopBgMusic()
	{
		foreach(AudioSource audioSource in AudioUtils.GetMusicSources())
		{
			audioSource.Stop();
		}
	}

	void LateUpdate()
	{
		if(this.audioListenerTarget != null)
		{
			this.audioListener.transform.position = this.audioListenerTarget.position;
		}
	}

	/// <summary>
	/// Replaces the root scene by the prefab at that path and applies the music choice to it;
	/// asking for the scene shown now does nothing.
	/// </summary>
	public void SetRootScene(string path)
	{
		if(this.rootScene != null && string.Equals(path, this.rootScenePath, StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		if(this.rootScene != null)
		{
			Destroy(this.rootScene);
		}
		this.rootScenePath = path;
		this.rootScene = GameObjectDatabase.instance.InstantiateGameObject(path, this.transform);
		AudioUtils.ApplySettings();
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
