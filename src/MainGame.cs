/*
 * Runs one play session: it keeps a rolling window of track sections ahead of the player, moves
 * the current section forward as the player passes each end, and turns distance travelled into the
 * score. Start requests every track prefab, then calls Restart, which resets the session counters,
 * rebuilds the track with tutorial sections queued when the tutorial preference is on, and places
 * the player. Each frame Update ticks the sections, and LateUpdate trims sections far behind the
 * player and tops the window back up. OnDying chooses between a lifeline restart, an extra-life
 * restart, the extra-life popup, or the game-over coroutine that commits coins and scores to the
 * local player.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TrackSections;
using Powerups;
using Utils;

public class MainGame : MonoBehaviour {

    public int playerLayer;
    public int ragdollLayer;
    public int noCollisionLayer;
    /// <summary>
    /// Horizontal length in world units that the track ahead of the player should reach before
    /// CreateMissingTrackSections stops adding sections; maxSections caps the list size whatever
    /// the length.
    /// </summary>
    public int visibleTrackLength = 130;
    public int maxSections = 16;
    public int startingTrackSectionDescriptionId = 200;
    public int landingTrackSectionDescriptionId = 201;
    public MonsterController playerController;
    public Transform water;
    public GameObject hudPanel;
    public GameObject gameOverPanel;
    public GameObject coinBalancePanel;
    public GameObject resumeCountDownPanel;
    public GameObject settingsPanel;
    public TutorialPanel tutorialPanel;
    public BigTextPanel bigTextPanel;
    public FeedPostMenu penguinUnlockedFeedPostMenu;
    public FriendScoreMarker friendScoreMarker;
    public ExtraLifePopupMenu extraLifePopupMenu;
    public MysteryBoxMenu mysteryBoxMenu;
	public ChallengeMenu challengeMenu;
    /// <summary>
    /// Items picked up during this run; cleared in Restart, and ShowGameOverMenu takes a mystery
    /// box item out of it before the menus are shown.
    /// </summary>
    public List<Item.BaseItem> itemsCollected = new List<Item.BaseItem>();
    public GameObject coinIcon;
    public GameObject pauseButton;
    public Camera uiCamera;
    public int maxEffectPoolObjects = 5;
    public GameObjectPoolGroup effectPoolGroup;
    /// <summary>
    /// Ordered from oldest to newest: each entry's nextTrackSection is the following entry and
    /// totalPreviousPathLength adds up the path lengths before it, so list order matches track
    /// order.
    /// </summary>
    public List<TrackSection> activeTrackSections;
    public TrackSection currentTrackSection;
    public FishPickupGenerator fishPickupGenerator;
    public TrackGenerator trackGenerator;
    public LevelContext levelContext;
    /// <summary>
    /// Assigned in Awake, so the most recently awoken MainGame is the one other code reaches.
    /// </summary>
    public static MainGame instance;

    public int lifelineUpgradeDescriptionId = 308;

    /// <summary>
    /// Static, so a selection made before the scene starts is still there when Restart runs;
    /// Restart reads it to skip the tutorial when a rocket powerup is chosen, then clears it so it
    /// applies to a single run.
    /// </summary>
    public static List<PowerupDescription> preselectedPowerups = new List<PowerupDescription>();

    // Tutorial related
    public TrackSection currentTutorialTrackSection;
    /// <summary>
    /// Set by StartTutorial and used by RestartTutorial as the point the player returns to after
    /// dying in the tutorial.
    /// </summary>
    public Vector3 tutorialRestartPosition;

    // coins
    public event Action<int> coinsUpdated;
    // score(distance)
    public event Action<float> scoreUpdated;

    // Scores states
    private int _coins;
    /// <summary>
    /// coinsUpdated fires only when the value actually changes; Restart writes _coins directly, so
    /// a reset raises no event.
    /// </summary>
    public int coins {
        get { return _coins; }
        set {
            if (this._coins != value) {
                this._coins = value;
                if (coinsUpdated != null) {
                    coinsUpdated(this._coins);
                }
            }
        }
    }
    private float _score;
    /// <summary>
    /// LateUpdate assigns this from levelContext.distanceTravelled on every playing frame, so
    /// scoreUpdated fires only on frames where the distance changed.
    /// </summary>
    public float score {        // same as distance
        get { return _score; }
        set {
            if (this._score != value) {
                this._score = value;
                if (scoreUpdated != null) {
                    scoreUpdated(this._score);
                }
            }
        }
    }

    public float distance {
        get { return score; }
    }
    
    private int _scorePenguinSaved;
    public int scorePenguinSaved {
        get { return _scorePenguinSaved; }
        set {
            if (this._scorePenguinSaved != value) {
                this._scorePenguinSaved = value;
            }
        }
    }

    /// <summary>
    /// Handed to the weekly challenge menu at game over and then zeroed there.
    /// </summary>
    public int tokens = 0;

    /// <summary>
    /// Incremented each time an extra life is spent, whether from an active ExtraLifePowerup or an
    /// item used from the popup; a lifeline restart does not count.
    /// </summary>
    private int _extraLifeUsed; // how many times has user used extra life
    public int extraLifeUsed {
        get { return _extraLifeUsed; }
    }

    /// <summary>
    /// Captured in Restart, before this run reports its own score at game over.
    /// </summary>
    public float prevHighScore;
    public WeeklyChallenge activeWeeklyChallenge;

    /// <summary>
    /// Awake runs before any Start, so instance and the effect pool already exist when other
    /// components' Start methods use them.
    /// </summary>
    public void Awake() {
        instance = this;
        effectPoolGroup = new Utils.GameObjectPoolGroup(maxEffectPoolObjects);
    }
    
    /// <summary>
    /// trackGenerator and fishPickupGenerator are created here before Restart, which depends on
    /// both.
    /// </summary>
    public void Start() {
        this.uiCamera = this.GetComponentInChildren<UICamera>().GetComponent<Camera>();

        MainController.instance.AddGameEventListener<GameEvents.UnlockPenguinEvent>(OnPenguinUnlocked);
        coinBalancePanel.SetActive(false);
        activeWeeklyChallenge = WeeklyChallengeDatabase.UpdateWeeklyChallenge(MainController.instance.localPlayer);
        trackGenerator = new TrackGenerator();
        this.fishPickupGenerator = new FishPickupGenerator();
        MainController.instance.SetGlobaAudioListenerFollowTarget(this.playerController.cachedTransform);

        // Requests each prefab name of every track section description once through
        // GameObjectDatabase before the first section is built; the returned objects are not kept.
        foreach (TrackSectionDescription trackSection in TrackGenerator.trackSectionDescriptions) {
            var gameObjectPrefabNames = trackSection.GetGameObjectPrefabNames();
            if (gameObjectPrefabNames != null) {
                foreach (var prefabName in gameObjectPrefabNames) {
                    if (prefabName != null) {
                        GameObjectDatabase.instance.GetGameObject(prefabName);
                    }
                }
            }
        }

        this.Restart();

        GameEvents.GameStartEvent.Dispatch(MainController.instance.gameEventDispatcher);
        AnalyticsManager.LogScreen("Main Game Screen");
    }

    /// <summary>
    /// Backing fields are written directly so that resetting does not fire coinsUpdated or
    /// scoreUpdated.
    /// </summary>
    public void Restart() {
        _coins = 0;
        _score = 0;
        _scorePenguinSaved = 0;
        tokens = 0;
        levelContext = new LevelContext(this, 0);
        _extraLifeUsed = 0;

        prevHighScore = MainController.instance.localPlayer.highScore;
        itemsCollected.Clear();

        // Disables the first enabled camera behaviour; the property is read again further down,
        // and StartCinematicCam is enabled only if no behaviour is enabled by then.
        var cameraBehaviour = this.cameraBehaviour;
        if (cameraBehaviour != null) {
            cameraBehaviour.enabled = false;
        }

        effectPoolGroup.Clear();
        fishPickupGenerator.Reset();

        // Prepare tutorial track
        var startWithTutorial = Prefs.GetBool("tutorial", true);
        if (startWithTutorial) {
            startWithTutorial = !preselectedPowerups.Exists(powerup => powerup is RocketPowerupDescription);
        }

        // The track has to be rebuilt before the current section is set, because index 0 must be
        // the new start section.
        this.ResetTrackSections(startWithTutorial);
        this.SetCurrentTrackSection(this.activeTrackSections[0]);

        if (startWithTutorial) {
            AnalyticsManager.LogEvent("StartTutorial");
            // StartTutorial is called with empty text only to record the tutorial section and
            // restart position; its UI is hidden at once.
            this.StartTutorial(string.Empty, null);
            this.HideTutorialUI();
        }

        friendScoreMarker.UpdateVisibility();

        this.FadeFromBlack();
        playerController.Restart();
        // The track-path position is re-anchored after playerController.Restart has moved the
        // player, so the distance starts from the new spot.
        levelContext.ResetPlayerPositionOnTrackPath(playerController.cachedTransform.position);

        cameraBehaviour = this.cameraBehaviour;
        if (cameraBehaviour == null) {
            this.SetCameraBehaviour<StartCinematicCam>();
        }

        preselectedPowerups.Clear();
        // Keeps the screen awake during play; the system setting comes back on pause, at the end
        // of the game-over coroutine and in OnDestroy.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    public void FadeFromBlack() {
        CameraUtils.FadeCamera(0.5f);
    }

    /// <summary>
    /// The start section always comes first; tutorial descriptions are queued in the generator's
    /// nextTrackSectionDescriptions before CreateMissingTrackSections asks the generator for the
    /// next section.
    /// </summary>
    private void ResetTrackSections(bool startTutorial) {
        this.DestroyActiveTrackSections();
        this.activeTrackSections = new List<TrackSection>();
        this.AddNextActiveTrackSection(this.CreateStartTrackSection());
        if(startTutorial) {
            this.CreateTutorialTrackSections();
        }
        this.CreateMissingTrackSections();
    }

    /// <summary>
    /// Queues tutorial track sections in the order FindDescriptions returns them; a trackSectionId
    /// whose description is not a TrackSectionDescription is added as null through the as cast.
    /// </summary>
    private void CreateTutorialTrackSections() {
        List<TutorialDescription> tutorialDescriptions = DescriptionDatabase.FindDescriptions<TutorialDescription>();
        for (int index = 0; index < tutorialDescriptions.Count; index++) {
            TutorialDescription tutorialDescription = tutorialDescriptions[index];
            TrackSectionDescription trackSectionDescription = DescriptionDatabase.FindDescription(tutorialDescription.trackSectionId) as TrackSectionDescription;
            this.trackGenerator.nextTrackSectionDescriptions.Add(trackSectionDescription);
        }
    }

    private TrackSection CreateStartTrackSection() {
        TrackSectionDescription description = DescriptionDatabase.FindDescription(this.startingTrackSectionDescriptionId) as TrackSectionDescription;
        return this.trackGenerator.generateNextTrackSection(description, levelContext);
    }

    private TrackSection CreateLandingTrackSection() {
        TrackSectionDescription description = DescriptionDatabase.FindDescription(this.landingTrackSectionDescriptionId) as TrackSectionDescription;
        return this.trackGenerator.generateNextTrackSection(description, levelContext);
    }

    /// <summary>
    /// Destroys every section and leaves the list null, so callers must assign a new list before
    /// adding sections.
    /// </summary>
    private void DestroyActiveTrackSections() {
        if (this.activeTrackSections != null) {
            foreach(TrackSection trackSection in this.activeTrackSections) {
                trackSection.Destroy();
            }
            this.activeTrackSections = null;
        }
    }

    /// <summary>
    /// Returns how many sections at the front of the list can be removed. The anchor is the
    /// tutorial section while a tutorial runs, so sections from the tutorial start stay available
    /// for RestartTutorial, and otherwise the current section. Walking back from the section before
    /// the anchor, the first one whose end point is more than 15 units from the player,
    /// horizontally, is removed along with all before it. Example: anchor at index 3, section 2
    /// ends 10 units away and section 1 ends 20 away, so the result is 2 and indexes 0 and 1 go.
    /// </summary>
    private int GetRemoveTrackCount() {
        int currentIndex;
        if (currentTutorialTrackSection != null) {
            currentIndex = activeTrackSections.IndexOf(currentTutorialTrackSection);
        }
        else {
            currentIndex = activeTrackSections.IndexOf(currentTrackSection);
        }

        for(int i=currentIndex-1;i>=0;i--) {
            TrackSection trackSection = this.activeTrackSections[i];
            if (this.TrackSectionEndPointHorizontalDistanceToPoint(trackSection, playerController.cachedTransform.position) > 15) {
                return i + 1;
            }
        }

        // Reached when the anchor is at index 0, is not found in the list (IndexOf gives -1), or
        // every earlier section still ends within 15 units.
        return 0;
    }

	/// <summary>
	/// Destroys the first count sections, then removes them from the list in one call; zero or less
	/// leaves the list untouched.
	/// </summary>
	private void RemoveActiveTracks(int count) {
		if(count > 0) {
            for (int i = 0; i < count; i++) {
                this.activeTrackSections[i].Destroy();
            }
            this.activeTrackSections.RemoveRange(0, count);
        }
    }

    private float TrackSectionEndPointHorizontalDistanceToPoint(TrackSection trackSection, Vector3 point) {
        // The y component is dropped so that height differences do not count toward the distance.
        Vector3 p = trackSection.endPoint.position - point;
        p.y = 0;
        return p.magnitude;
    }

    /// <summary>
    /// Measures from the player's closest point on the current section's path to that section's
    /// end, then adds the full horizontal length of every later section. Example: 20 units left on
    /// the current section plus later sections of 40 and 50 gives 110, which is under the default
    /// 130, so one more section is added. Before any current section exists, every section counts
    /// in full.
    /// </summary>
    private float GetVisibleTrackSectionHorizontalLength() {
        float visibleLength = 0.0f;

        if (currentTrackSection != null) {
            int currentIndex = this.activeTrackSections.IndexOf(currentTrackSection);

            Vector3 v = currentTrackSection.endPoint.position - currentTrackSection.GetClosestPointOnPathFromPoint(playerController.cachedTransform.position);
            v.y = 0;
            visibleLength += v.magnitude;

            for (int i = currentIndex + 1; i < activeTrackSections.Count; i++) {
                visibleLength += activeTrackSections[i].GetHorizontalLength();
            }
        }
        else {
            for (int i = 0; i < activeTrackSections.Count; i++) {
                visibleLength += activeTrackSections[i].GetHorizontalLength();
            }
        }

        return visibleLength;
    }

    private void CreateMissingTrackSections() {
        // Limits each call to one new section; LateUpdate calls this every playing frame, so the
        // window fills up across frames instead of all at once.
        int createTrackSectionCount = 1;
        float visibleLength = this.GetVisibleTrackSectionHorizontalLength();
        // The post-decrement passes the first check with 1 > 0 and leaves 0, so the second pass
        // fails 0 > 0 and the loop stops even if length and section count still allow more.
        while (visibleLength < this.visibleTrackLength && this.activeTrackSections.Count < this.maxSections && createTrackSectionCount-- > 0) {
            var newTrackSection = this.trackGenerator.generateNextTrackSection(levelContext);
            this.AddNextActiveTrackSection(newTrackSection);
            visibleLength += newTrackSection.GetHorizontalLength();
        }
    }

    /// <summary>
    /// Links the new section after the current last one and gives it the running path total.
    /// Example: a previous section with totalPreviousPathLength 100 and path length 30 gives the
    /// new section 130. The first section added to an empty list keeps the value the generator gave
    /// it.
    /// </summary>
    private void AddNextActiveTrackSection(TrackSection newTrackSection) {
        // Update total length and references
        if (this.activeTrackSections.Count > 0) {
            var previousActiveTrackSection = this.activeTrackSections[this.activeTrackSections.Count-1];
            previousActiveTrackSection.nextTrackSection = newTrackSection;
            newTrackSection.totalPreviousPathLength = previousActiveTrackSection.totalPreviousPathLength + previousActiveTrackSection.GetPathLength();
        }

        this.activeTrackSections.Add(newTrackSection);
        levelContext.AddTrackSectionDescriptionToHistory(newTrackSection);
    }

    private bool IsTrackSectionBeforeCurrentTrackSection(TrackSection trackSection) {
        // Compares list positions; a section that is not in the list has index -1 and so counts as
        // before the current section.
        return this.activeTrackSections.IndexOf(trackSection) < this.activeTrackSections.IndexOf(this.currentTrackSection);
    }

    public float GetWaterY() {
        return this.water.position.y;
    }

    /// <summary>
    /// Effects come from the pool group built in Awake with maxEffectPoolObjects; Restart clears
    /// it.
    /// </summary>
    public GameObject InstantiateEffectGameObject(string name) {
        return effectPoolGroup.BorrowGameObject(name);
    }

    public GameObject InstantiateEffectGameObject(GameObject effect) {
        return effectPoolGroup.BorrowGameObject(effect);
    }

    public GameObjectPool GetEffectPool(GameObject effect) {
        return effectPoolGroup.GetPool(effect);
    }

    /// <summary>
    /// Runs the end-of-run sequence in a fixed order: the OnGameOver message, the optional ad
    /// preload, the delay, the mystery box menu, then the weekly challenge menu, each awaited until
    /// it closes. Only after those come the GameOverEvent, the coin and score updates to the local
    /// player, the panel swap and the save, so anything granted in the menus is in place before
    /// SaveGame.
    /// </summary>
    IEnumerator ShowGameOverMenu(float delay) {

        // SendMessage reaches every component on this GameObject that has an OnGameOver method.
        this.SendMessage("OnGameOver");

        // Preloads an interstitial only when none is ready and at least 30 minutes have passed
        // since one was last shown.
        if (!InterstitialAdManager.IsReadyToShow() && InterstitialAdManager.MinutesSinceLastDisplayedAd() >= 30.0) {
            InterstitialAdManager.PreloadInterstitialAd(10002, false);
        }

        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }

        Item.BaseItem mysteryBoxItem = this.FindCollectedItem<MysteryBoxDescription>();
        // The mystery box item is taken out of itemsCollected before its menu is shown; removing
        // null when no box was collected simply finds nothing.
        itemsCollected.Remove(mysteryBoxItem);
        if (mysteryBoxItem != null) {
            mysteryBoxMenu.ShowAndAddMysteryBoxItem(mysteryBoxItem);
            yield return StartCoroutine(mysteryBoxMenu.menuBase.WaitUntilDeactivated());
        }

        // The challenge menu shows only when tokens were earned and an active weekly challenge
        // exists that is not yet completed.
        if (tokens > 0 && activeWeeklyChallenge != null && !activeWeeklyChallenge.IsCompleted()) {
            challengeMenu.ShowActiveWeeklyChallenge(activeWeeklyChallenge, tokens);
            tokens = 0;
            yield return StartCoroutine(challengeMenu.menuBase.WaitUntilDeactivated());
        }

        GameEvents.GameOverEvent.Dispatch(MainController.instance.gameEventDispatcher, this.score, this.coins, this.scorePenguinSaved);

        // Update player states
        MainController.instance.localPlayer.coins += this.coins;
        MainController.instance.localPlayer.ReportNewScore(this.score);
        MainController.instance.localPlayer.ReportNewPenguinSavedScore(this.scorePenguinSaved);

        gameOverPanel.SetActive(true);
        this.coinBalancePanel.SetActive(true);
        this.hudPanel.SetActive(false);
        MainController.instance.SaveGame();

        #region Score penguin saved counter

        int count = 0;
        while(count<this.scorePenguinSaved)
        {
            count++;
        }

        #endregion

        // Enable sleep auto timeout
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

    }

    /// <summary>
    /// While paused nothing is ticked. After death the sections keep updating, but the current
    /// section no longer advances.
    /// </summary>
    public void Update() {
        if (this.gamePaused) return;

        for (int i = 0, count = this.activeTrackSections.Count; i < count; i++) {
            this.activeTrackSections[i].Update();
        }

        if (this.IsGamePlaying()) {
            // Update current section
            this.UpdateCurrentTrackSection();
        }
    }

    /// <summary>
    /// Unity runs LateUpdate after every Update, so the player's movement for the frame is done
    /// before the track path position is updated. Trimming comes before topping up; the visible
    /// length only counts from the current section forward, so trimming does not change how many
    /// sections get added.
    /// </summary>
    public void LateUpdate() {
        if (this.IsGamePlaying()) {
            this.levelContext.SetNewPlayerPosition(playerController.cachedTransform.position);

		    this.RemoveActiveTracks(this.GetRemoveTrackCount());
            this.CreateMissingTrackSections();

            // update score
            score = levelContext.distanceTravelled;
        }
    }

    /// <summary>
    /// Checks in order: the lifeline upgrade, with no counter increment and a 1.5 s delay; then an
    /// active ExtraLifePowerup, which is finished and counted; otherwise the extra-life popup after
    /// a second.
    /// </summary>
    public void OnDying() {
        this.bigTextPanel.gameObject.SetActive(false);
        if (this.HasValidLifeLine()) {
            this.StartCoroutine(this.RestartWithExtraLife(1.5f, "Powerup/LifeLineAnimation"));
        }
        else {
            var extraLifePowerup = playerController.GetActivePowerup<ExtraLifePowerup>();
            if (extraLifePowerup != null) {
                extraLifePowerup.Finish();
                this._extraLifeUsed++;
                this.StartCoroutine(this.RestartWithExtraLife(1.5f, "Powerup/ExtraLifeAnimation"));
            }
            else {
                this.StartCoroutine(this.ShowExtraLifePopupMenu());
            }
        }
    }

    /// <summary>
    /// True only when the player has the upgrade, it has a distance component, and the run is no
    /// farther than that distance. Example: a component distance of 500 allows a death at 420 but
    /// not at 600.
    /// </summary>
    private bool HasValidLifeLine() {
        var lifeLineUpgrade = MainController.instance.localPlayer.GetUpgrade(this.lifelineUpgradeDescriptionId);
        if (lifeLineUpgrade != null) {
            var distanceComponent = lifeLineUpgrade.GetLatestAppearingUpgradeComponent<Upgrades.Descriptions.DistanceUpgradeComponent>();
            if (distanceComponent != null && this.distance <= distanceComponent.distance) {
                return true;
            }
        }

        return false;
    }

    IEnumerator ShowExtraLifePopupMenu() {

        // WaitForSeconds follows Time.timeScale, so this wait does not run down while the game is
        // paused.
        yield return new WaitForSeconds(1.0f);

        extraLifePopupMenu.Activate();
        this.hudPanel.SetActive(false);
        coinBalancePanel.SetActive(true);
    }

    /// <summary>
    /// Called when the popup closes: with an IngameExtraLifePowerupDescription item the item is
    /// spent and the run resumes at once, otherwise the game-over menus start with no delay.
    /// </summary>
    public void OnExtraLifePopupCompleted() {
        LocalPlayer localPlayer = MainController.instance.localPlayer;
        var item = localPlayer.FindItemWithDescriptionType<IngameExtraLifePowerupDescription>();
        if (item == null) {
            this.StartCoroutine(this.ShowGameOverMenu(0));
        }
        else {
            localPlayer.RemoveItem(item);
            coinBalancePanel.SetActive(false);
            this._extraLifeUsed++;
            this.StartCoroutine(this.RestartWithExtraLife(0f, "Powerup/ExtraLifeAnimation"));
        }
    }

    public void OnDyingInTutorial() {
        this.bigTextPanel.gameObject.SetActive(false);
        this.StartCoroutine(this.RestartTutorialWithDelay());
    }
    
    /// <summary>
    /// After the delay it spawns the animation prefab and waits for it to go away, then moves the
    /// player onto a landing section that replaces the section the player died on, and snaps the
    /// chase camera back on.
    /// </summary>
    public IEnumerator RestartWithExtraLife(float delay, string animationPrefabName) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }

        GameObject extraLifeAnimation = MainController.instance.InstantiateGameObjectUnderRootScene(animationPrefabName);

        // Unity's overloaded null check makes this loop end once the animation object has been
        // destroyed.
        while (extraLifeAnimation != null) {
            yield return new WaitForEndOfFrame();
        }

        this.FadeFromBlack();

        this.hudPanel.SetActive(true);
        this.ReplaceCurrentTrackSectionWithLandingTrackSection();
        MainGame.instance.ResetPlayerPositionMidGameAtCurrentTrack(Vector3.zero);
        MonsterChaseCamera chaseCam = Camera.main.GetComponent<MonsterChaseCamera>();
        chaseCam.enabled = true;
        chaseCam.ResetCameraInstantly();
    }

    public IEnumerator RestartTutorialWithDelay() {
        yield return new WaitForSeconds(1.5f);
        RestartTutorial();
    }

    /// <summary>
    /// Puts the player back on the tutorial section at the stored position; the later sections are
    /// still in the list, because GetRemoveTrackCount anchors on the tutorial section during the
    /// tutorial.
    /// </summary>
    public void RestartTutorial() {
        this.FadeFromBlack();

        this.SetCurrentTrackSection(this.currentTutorialTrackSection);
        ResetPlayerPositionMidGame(this.tutorialRestartPosition);
        Camera.main.GetComponent<MonsterChaseCamera>().enabled = true;
        bigTextPanel.ShowText(LocalizationUtils.Get("TutorialTryAgain"), 2f);
    }


    /// <summary>
    /// Places the player along the current section's start direction by the distance already
    /// covered inside it. Example: distance 250 with the section starting at 200 puts the player 50
    /// units forward of its start point, plus offset.
    /// </summary>
    public void ResetPlayerPositionMidGameWithSameDistanceTravelled(Vector3 offset) {
        var p = this.currentTrackSection.startPoint.position;
        p = p + this.currentTrackSection.startPoint.rotation * (Vector3.forward * (this.distance - this.currentTrackSection.totalPreviousPathLength));
        p += offset;
        this.ResetPlayerPositionMidGame(p);
    }

    public void ResetPlayerPositionMidGameAtCurrentTrack(Vector3 offset) {
        Vector3 pos = this.currentTrackSection.startPoint.position;
        this.ResetPlayerPositionMidGame(pos+offset);
    }

    /// <summary>
    /// The player is moved first, and the track-path position is then read back from the transform,
    /// so both agree.
    /// </summary>
    public void ResetPlayerPositionMidGame(Vector3 position) {
        playerController.ResetPosition(position);
        levelContext.ResetPlayerPositionOnTrackPath(playerController.cachedTransform.position);
    }

    /// <summary>
    /// Removes the current section and everything before it (index + 1 sections), then inserts the
    /// replacement at the front. The replacement takes the old end point so later sections still
    /// join it, and its path total is the next section's total minus its own length. Example: next
    /// at 300 with a replacement of length 40 gives 260. If the current section was the last one,
    /// the list is empty after removal and no link is made.
    /// </summary>
    public void ReplaceCurrentTrackSection(TrackSection replacement) {
        var endPoint = this.currentTrackSection.endPoint;

        this.RemoveActiveTracks(this.activeTrackSections.IndexOf(currentTrackSection) + 1);

        replacement.SetEndPoint(endPoint);
        // Update references
        if (this.activeTrackSections.Count > 0) {
            replacement.nextTrackSection = this.activeTrackSections[0];
            replacement.totalPreviousPathLength = replacement.nextTrackSection.totalPreviousPathLength - replacement.GetPathLength();
        }
        this.activeTrackSections.Insert(0, replacement);

        this.SetCurrentTrackSection(replacement);
    }

    public void ReplaceCurrentTrackSectionWithLandingTrackSection() {
        this.ReplaceCurrentTrackSection(this.CreateLandingTrackSection());
    }

    public bool pauseButtonEnabled {
        get { return this.pauseButton.activeSelf; }
        set {
            if (this.pauseButton.activeSelf != value) {
                this.pauseButton.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Time scale in effect when the pause began, restored on resume.
    /// </summary>
    private float gamePausedTimeScale;
    private bool _gamePaused = false;
    public bool gamePaused {
        get {
            return this._gamePaused;
        }
        set {
            // Acts only on a real change, so pausing twice cannot overwrite the saved time scale
            // with 0.
            if (this._gamePaused != value) {
                this._gamePaused = value;
                if (this._gamePaused) {
                    this.gamePausedTimeScale = Time.timeScale;
                    Time.timeScale = 0;
                    Screen.sleepTimeout = SleepTimeout.SystemSetting;
                }
                else {
                    Time.timeScale = this.gamePausedTimeScale;
                    // When the player is already dead the screen keeps the system sleep setting
                    // after unpausing.
                    if (!this.playerController.IsDead()) {
                        Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    }
                }
            }

            // Runs on every assignment, even without a change, so a pause request while the resume
            // countdown shows always hides it.
            if (_gamePaused && resumeCountDownPanel.activeSelf) {
                resumeCountDownPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A living player is not unpaused here: the resume countdown panel is shown, or restarted if
    /// already visible. A dead player is unpaused right away.
    /// </summary>
    public void ResumePausedGame() {
        if (this.gamePaused) {
            if (!playerController.IsDead()) {
                if (resumeCountDownPanel.activeSelf) {
                    resumeCountDownPanel.GetComponent<ResumeCountDown>().Restart();
                }
                else {
                    resumeCountDownPanel.SetActive(true);
                }
                friendScoreMarker.UpdateVisibility();
            }
            else {
                // if player is dead, just go back to menu normally
                this.gamePaused = false;
            }
            
        }
    }

    private void UpdateCurrentTrackSection() {
        // Moves at most one section forward per frame.
        if (this.currentTrackSection.IsPointPastTrackSection(playerController.cachedTransform.position)) {
            this.SetCurrentTrackSection(this.currentTrackSection.nextTrackSection);
        }
    }

    /// <summary>
    /// Calls OnPlayerExit on the old section before OnPlayerEnter on the new one; when there is no
    /// current section yet, the exit is skipped.
    /// </summary>
    private void SetCurrentTrackSection(TrackSection newTrackSection) {
        if (this.currentTrackSection != null) {
            this.currentTrackSection.OnPlayerExit();
        }

        this.currentTrackSection = newTrackSection;
        this.currentTrackSection.OnPlayerEnter();
    }

    public TrackSectionMode GetCurrentTrackSectionMode() {
        // A section marked modeEnd reports Normal whatever mode its description sets.
        if (this.currentTrackSection.trackSectionDescription.modeEnd) {
            return TrackSectionMode.Normal;
        }
        else {
            return this.currentTrackSection.trackSectionDescription.trackSectionMode;
        }
    }

    /// <summary>
    /// Undoes global state this scene changes: time scale, the event listener added in Start, and
    /// the sleep timeout.
    /// </summary>
    public void OnDestroy() {
        Time.timeScale = 1;
        MainController.instance.RemoveGameEventListener<GameEvents.UnlockPenguinEvent>(OnPenguinUnlocked);
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Returns the first enabled CameraBehaviour on the main camera, or null when none is enabled.
    /// </summary>
    public CameraBehaviour cameraBehaviour {
        get {
            foreach (var cameraBehaviour in Camera.main.GetComponents<CameraBehaviour>())
                if (cameraBehaviour.enabled)
                    return cameraBehaviour;

            return null;
        }
    }

    public void SetCameraBehaviour<T>() where T : CameraBehaviour {
        T cameraBehaviour = Camera.main.GetComponent<T>();
        
        cameraBehaviour.enabled = true;
    }

    bool IsGamePlaying() {
        return !playerController.IsDead() && !gamePaused;
    }
    
    /// <summary>
    /// Going to the background pauses the game; on return it resumes through the countdown unless
    /// the settings panel is open.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (pause) {
            this.gamePaused = true;
        }
        else {
            if (!this.settingsPanel.activeSelf) {
                this.ResumePausedGame();
            }
        }
    }

    #region Tutorial related

    /// <summary>
    /// Records the current section and the player's position in it, using the same along-forward
    /// formula as ResetPlayerPositionMidGameWithSameDistanceTravelled, as the point to restart
    /// from.
    /// </summary>
    public void StartTutorial(string text, string iconName) {
        this.currentTutorialTrackSection = this.currentTrackSection;
        this.tutorialRestartPosition = this.currentTutorialTrackSection.startPoint.position;
        this.tutorialRestartPosition += this.currentTutorialTrackSection.startPoint.rotation * Vector3.forward * (this.distance - this.currentTutorialTrackSection.totalPreviousPathLength); 
        this.tutorialPanel.StartTutorial(LocalizationUtils.Get(text), iconName);
    }

    /// <summary>
    /// Finishing the last tutorial clears the tutorial section, so IsInTutorial turns false and
    /// trimming anchors on the current section again, and stores false so later runs skip it.
    /// </summary>
    public void CompleteTutorial(bool lastTutorial) {
        if (lastTutorial) {
            AnalyticsManager.LogEvent("FinishTutorial");
            this.currentTutorialTrackSection = null;
            Prefs.SetValue("tutorial", false);
            this.tutorialPanel.FinishAll();
            bigTextPanel.ShowText(LocalizationUtils.Get("TutorialCompleted"), 2.0f);
            friendScoreMarker.UpdateVisibility();
        }
        else {
            this.tutorialPanel.FinishCurrent();
            bigTextPanel.ShowText(LocalizationUtils.Get("TutorialGreatJob"), 2.0f);
        }
    }

    public void HideTutorialUI() {
        tutorialPanel.gameObject.SetActive(false);
    }

    public bool IsInTutorial() {
        return currentTutorialTrackSection != null;
    }

    #endregion Tutorial related

    private void OnPenguinUnlocked(GameEvents.UnlockPenguinEvent unlockPenguinEvent) {
        penguinUnlockedFeedPostMenu.Activate();
        penguinUnlockedFeedPostMenu.SetPenguin(unlockPenguinEvent.penguinDescription);
    }

    public void RewardCoinsWithFlycons(int fishCount) {
        StartCoroutine(this.RewardCoinsWithFlyconImpl(fishCount));
    }

    /// <summary>
    /// Each pass spends one red fish's worth when enough fish remain, otherwise one default fish,
    /// adding that count to coins and spawning a flycon toward the coin icon, with 0.05 s between
    /// passes. Example: if a red fish counted 5 and a default fish 1, 12 fish would give red, red,
    /// default, default. The body runs before the check, so at least one flycon is spawned even
    /// when fishCount is zero.
    /// </summary>
    private IEnumerator RewardCoinsWithFlyconImpl(int fishCount) {
        RedFishPickupDescription redFishPickupDescription = FishPickupGenerator.GetFishPickupDescription<RedFishPickupDescription>();
        while (true) {
            FishPickupDescription fishPickupDescription = FishPickupGenerator.defaultFishPickupDescription;
            if (fishCount >= redFishPickupDescription.fishCount) {
                fishPickupDescription = redFishPickupDescription;
            }

			GameObject flyconEffect = this.InstantiateEffectGameObject(fishPickupDescription.flyconPrefabName);
            FishPickupFlycon fishPickupFlycon = flyconEffect.GetComponent<FishPickupFlycon>();
            fishPickupFlycon.startPosition = playerController.cachedTransform.position;
            fishPickupFlycon.positionOffset = new Vector3(RandomUtils.RangeFloat(-0.2f, 0.2f), RandomUtils.RangeFloat(-0.2f, 0.2f));
            fishPickupFlycon.targetTransform = this.coinIcon.transform;

            fishPickupFlycon.Restart();

            coins += fishPickupDescription.fishCount;
            fishCount -= fishPickupDescription.fishCount;

            if (fishCount > 0) {
                yield return new WaitForSeconds(0.05f);
            }
            else {
                break;
            }
        }
    }

    public bool HasActiveTrackSectionWithTag(string tag) {
        for (int i = 0; i < this.activeTrackSections.Count; i++) {
            if (this.activeTrackSections[i].trackSectionDescription.HasTag(tag)) {
                return true;
            }
        }

        return false;
    }

    public bool HasCollectedItem(int descriptionId) {
        for (int i = 0; i < itemsCollected.Count; i++) {
            if (itemsCollected[i].description.id == descriptionId) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first collected item whose description is of type T, in pickup order, or null.
    /// </summary>
    public Item.BaseItem FindCollectedItem<T>() where T : Description {
        for (int i = 0; i < itemsCollected.Count; i++) {
            if (itemsCollected[i].description is T) {
                return itemsCollected[i];
            }
        }
        return null;
    }
}
