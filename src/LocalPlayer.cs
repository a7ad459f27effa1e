/*
 * Holds the player's saved progress: scores, coins, owned and in-use items, daily reward, upgrades
 * and achievements. AddItem enforces per-description limits and raises unlock and added events.
 * Purchases and refunds change coins through the coins property, which clamps at zero and raises
 * coinsUpdated. RemoveItem and format-1 save loading treat usedItems as a subset of ownedItems.
 * Scores are sent to leaderboards as they are reported, and again when a leaderboard finishes
 * loading.
 */
using System;
using System.Collections.Generic;
using Attributes;
using GameEvents;
using UnityEngine;
using Social;
using Achievements;
using Upgrades;
using Upgrades.Descriptions;
using Utils;
using Item;

public class LocalPlayer : Savable {
	public LocalGameUser localGameUser;
	private float _highScore;
	private int _highScorePenguinSaved;
	private int _coins;
	public PenguinDescription lastSelectedPenguin;
	public List<BaseItem> ownedItems;
	public List<BaseItem> usedItems = new List<BaseItem>();
	public DailyReward dailyReward;
	public AchievementManager achievementManager;
	public UpgradeGroup upgradeGroup;
	
	public LocalPlayer(){
		ownedItems = new List<BaseItem>();
	}
	
	public static LocalPlayer CreateDefaultPlayer(){
		LocalPlayer player = new LocalPlayer();
		// Assigned through the setter; with a default other than 0, coinsUpdated fires, though no
		// listener can be attached yet.
		player.coins = MainController.instance.defaultCoins;
		player.dailyReward = new DailyReward();
		player.upgradeGroup = UpgradeDatabase.CreateDefaultUpgrades();
		player.achievementManager = AchievementManager.CreateDefaultAchievementManager();
		return player;
	}
	
	public Upgrade GetUpgrade( UpgradeDescription upgradeDescription ){
		return upgradeGroup.GetUpgrade( upgradeDescription );
	}
	
	public Upgrade GetUpgrade( int upgradeDescriptionId ){
		return upgradeGroup.GetUpgrade( upgradeDescriptionId );
	}
	
	public event Action coinsUpdated;
	
	public int coins{
		get{ return _coins; }
		// The comparison uses the unclamped value. With 0 coins, setting -5 passes the check,
		// stores 0 and still raises coinsUpdated.
		set{ 
			if( _coins != value ){
				_coins = Mathf.Max( value, 0 );
				if( coinsUpdated != null ) coinsUpdated();
			}
		}
	}
	
	public float highScore{
		get{ return _highScore; }
	}
	
	public int highScorePenguinSaved{
		get { return _highScorePenguinSaved; }
	}
	
	public bool CanAffordCoins( int coins ){
		return this.coins >= coins;
	}
	
	public bool CanAffordItem( Description description ){
		if( !description.IsPurchasable() ) return false;
		if( coins < description.cost ) return false;
		return true;
	}
	
	/// <summary>
	/// Counts items whose description is the same object and stops as soon as the limit is reached.
	/// With a limit of 2, the second match returns false.
	/// </summary>
	public bool IsItemCountLessThan( Description description, int upperLimit ){
		int itemCount = 0;
		foreach( BaseItem item in ownedItems ){
			if( item.description == description ){
				itemCount++;
				if( itemCount >= upperLimit ){
					return false;
				}
			}
		}
		return true;
	}
	
	public event Action<BaseItem> itemAdded;
	
	public void AddItem( BaseItem item ){
		// A limitCount of 0 means unlimited. An item over its limit is dropped without any event.
		if( item.description.limitCount == 0 || IsItemCountLessThan( item.description, item.description.limitCount ) ){
			ownedItems.Add( item );
			PenguinDescription penguinDescription = item.description as PenguinDescription;
			if( penguinDescription != null ){
				// Only penguin descriptions raise the unlock event and the unlock analytics.
				UnlockPenguinEvent.Dispatch( MainController.instance.gameEventDispatcher, penguinDescription );
				AnalyticsManager.AddEventParam( "PenguinId", penguinDescription.id.ToString() );
				AnalyticsManager.LogEvent( "PenguinUnlock" );
			}
			if( itemAdded != null ){
				itemAdded( item );
			}
		}
	}
	
	public bool PurchaseItem( BaseItem item ){
		return PurchaseItem( item, item.description.cost );
	}
	
	/// <summary>
	/// overrideCost lets a caller charge a price other than the description's cost; the limit check
	/// still uses the description.
	/// </summary>
	public bool PurchaseItem( BaseItem item, int overrideCost ){
		if( item.description.IsPurchasable() ){
			// An item at its limit is not bought, as AddItem would drop it after the coins are taken.
			if( CanAffordCoins( overrideCost ) && ( item.description.limitCount == 0 || IsItemCountLessThan( item.description, item.description.limitCount ) ) ){
				// Goes through the setter, so coinsUpdated fires whenever the cost is non-zero.
				coins -= overrideCost;
				AddItem( item );
				return true;
			}
		}
		return false;
	}
	
	public bool PurchaseItem( Description description ){
		return PurchaseItem( description.CreateItem() );
	}
	
	public bool RefundItem( BaseItem item ){
		// Only an owned item is refunded. The coins are returned before removal, which also drops
		// the item from usedItems.
		if( ownedItems.Contains( item ) ){
			coins += item.description.cost;
			return RemoveItem( item );
		}
		return false;
	}
	
	public bool RemoveItem( BaseItem item ){
		if( ownedItems.Contains( item ) ){
			// Also removed from usedItems, so the in-use list never keeps an item the player no
			// longer owns.
			ownedItems.Remove( item );
			usedItems.Remove( item );
			return true;
		}
		return false;
	}
	
	public bool OwnsItem( BaseItem item ){
		return ownedItems.Contains( item );
	}
	
	public bool OwnsItem( Description description ){
		return FindItem( description ) != null;
	}
	
	public bool OwnsItem( int descriptionId ){
		return FindItem( descriptionId ) != null;
	}
	
	public BaseItem FindItem( Description description ){
		return FindItem( description.id );
	}
	
	/// <summary>
	/// Matches by description id and returns the first owned match, or null.
	/// </summary>
	public BaseItem FindItem( int descriptionId ){
		foreach( BaseItem item in ownedItems ){
			if( item.description.id == descriptionId ){
				return item;
			}
		}
		return null;
	}
	
	public List<BaseItem> FindAllItems( int descriptionId ){
		List<BaseItem> foundItems = new List<BaseItem>();
		foreach( BaseItem item in ownedItems ){
			if( item.description.id == descriptionId ){
				foundItems.Add( item );
			}
		}
		return foundItems;
	}
	
	/// <summary>
	/// Uses an is test, so items whose description derives from T match too.
	/// </summary>
	public BaseItem FindItemWithDescriptionType<T>() where T : Description {
		foreach( BaseItem item in ownedItems ){
			if( item.description is T ){
				return item;
			}
		}
		return null;
	}
	
	public List<BaseItem> FindAllItemsWithDescriptionType<T>() where T : Description{
		List<BaseItem> foundItems = new List<BaseItem>();
		foreach( BaseItem item in ownedItems ){
			if( item.description is T ){
				foundItems.Add( item );
			}
		}
		return foundItems;
	}
	
	public bool OwnsItemWithDescriptionType<T>() where T : Description {
		return FindItemWithDescriptionType<T>() != null;
	}
	
	public bool IsItemUsed( BaseItem item ){
		return usedItems.Contains( item );
	}
	
	public bool IsItemUsed( Description description ){
		return FindUsedItem( description ) != null;
	}

	/// <summary>
	/// Unlike FindItem, this matches by description reference, not by id.
	/// </summary>
	public BaseItem FindUsedItem( Description description ){
		foreach( BaseItem item in usedItems ){
			if( item.description == description ){
				return item;
			}
		}
		return null;
	}
	
	public bool RemoveUsedItem( Description description ){
		// Returns right after Remove, because continuing the foreach over a changed list would
		// throw.
		foreach( BaseItem item in usedItems ){
			if( item.description == description ){
				usedItems.Remove( item );
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// No ownership or duplicate check is made here.
	/// </summary>
	public void AddUsedItem( BaseItem item ){
		usedItems.Add( item );
	}
	
	public void ReportNewScore( float newScore ){
		// Facebook hears only of a new best score, while the other social platform gets every
		// score.
		if( newScore > highScore ){
			this._highScore = newScore;
			MainController.instance.facebookSocialPlatformManager.ReportScore( newScore, MainController.instance.distanceRunLeaderboardDescription );
		}
		MainController.instance.socialPlatformManager.ReportScore( newScore, MainController.instance.distanceRunLeaderboardDescription );
	}
	
	public void ReportNewPenguinSavedScore( int newPenguinSavedScore ){
		if( newPenguinSavedScore > 0 ){
			// A running total rather than a best score: saving 10 and then 5 reports 15.
			this._highScorePenguinSaved += newPenguinSavedScore;
			MainController.instance.socialPlatformManager.ReportScore( this.highScorePenguinSaved, MainController.instance.penguinsSavedLeaderboardDescription );
		}
	}
	
	public void ReportUnreportedHighscore( SocialPlatformManager socialPlatformManager ){
		// Leaderboards that are already loaded are reported at once; those loading later are
		// reported through the subscription below.
		if( socialPlatformManager.IsLeaderboardReady( MainController.instance.distanceRunLeaderboardDescription ) ){
			OnLeaderboardLoaded( socialPlatformManager, MainController.instance.distanceRunLeaderboardDescription, true );
		}
		if( socialPlatformManager.IsLeaderboardReady( MainController.instance.penguinsSavedLeaderboardDescription ) ){
			OnLeaderboardLoaded( socialPlatformManager, MainController.instance.penguinsSavedLeaderboardDescription, true );
		}
		socialPlatformManager.leaderboardLoaded += OnLeaderboardLoaded;
	}
	
	private void OnLeaderboardLoaded( SocialPlatformManager socialPlatformManager, LeaderboardDescription leaderboard, bool success ){
		if( success ){
			if( leaderboard == MainController.instance.distanceRunLeaderboardDescription ){
				// ReportScoreIfBest is given the stored best values, and any other leaderboard is
				// ignored.
				socialPlatformManager.ReportScoreIfBest( highScore, leaderboard );
			}else if( leaderboard == MainController.instance.penguinsSavedLeaderboardDescription ){
				socialPlatformManager.ReportScoreIfBest( highScorePenguinSaved, leaderboard );
			}
		}
	}
	
	public void WriteSaveData( System.IO.BinaryWriter writer ){
		// Writes the layout chosen by GameConstants.SAVE_VERSION. Any other value writes nothing.
		switch( GameConstants.SAVE_VERSION ){
		case 0:
			WriteSaveData0( writer ); break;
		case 1:
			WriteSaveData1( writer ); break;
		}
	}
	
	/// <summary>
	/// Order: high score, penguins saved, coins, last penguin, item count and items, then daily
	/// reward, upgrades and achievements. The readers must follow the same order.
	/// </summary>
	public void WriteSaveData0( System.IO.BinaryWriter writer ){
		writer.Write( _highScore );
		writer.Write( _highScorePenguinSaved );
		writer.Write( _coins );
		BinarySaveUtils.WriteDescription( lastSelectedPenguin, writer );
		
		writer.Write( ownedItems.Count );
		foreach( BaseItem item in ownedItems ){
			BinarySaveUtils.WriteItem( item, writer );
		}
		
		dailyReward.WriteSaveData( writer );
		upgradeGroup.WriteSaveData( writer );
		achievementManager.WriteSaveData( writer );
	}
	
	public void WriteSaveData1( System.IO.BinaryWriter writer ){
		writer.Write( _highScore );
		writer.Write( _highScorePenguinSaved );
		writer.Write( _coins );
		BinarySaveUtils.WriteDescription( lastSelectedPenguin, writer );
		
		// Unused items are written first, then used ones, so a reader can tell the groups apart.
		// An item listed in usedItems but not owned would still be written in the second group.
		List<BaseItem> ownedButNotUsedItems = new List<BaseItem>();
		foreach( BaseItem item in ownedItems ){
			if( !usedItems.Contains( item ) ){
				ownedButNotUsedItems.Add( item );
			}
		}
		
		writer.Write( ownedButNotUsedItems.Count );
		foreach( BaseItem item in ownedButNotUsedItems ){
			BinarySaveUtils.WriteItem( item, writer );
		}
		
		writer.Write( usedItems.Count );
		foreach( BaseItem item in usedItems ){
			BinarySaveUtils.WriteItem( item, writer );
		}
		
		dailyReward.WriteSaveData( writer );
		upgradeGroup.WriteSaveData( writer );
		achievementManager.WriteSaveData( writer );
	}
	
	public void ReadSaveData( System.IO.BinaryReader reader ){
		// The layout is chosen by the version recorded for the save being read. Any other value
		// reads nothing, leaving dailyReward, upgradeGroup and achievementManager null.
		switch( BinarySaveUtils.currentReadVersion ){
		case 0:
			ReadSaveData0( reader ); break;
		case 1:
			ReadSaveData1( reader ); break;
		}
	}
	
	public void ReadSaveData0( System.IO.BinaryReader reader ){
		_highScore = reader.ReadSingle();
		_highScorePenguinSaved = reader.ReadInt32();
		// Stored straight into the field, so coinsUpdated is not raised during loading, and a
		// negative value becomes 0.
		_coins = Mathf.Max( reader.ReadInt32(), 0 );
		lastSelectedPenguin = BinarySaveUtils.ReadDescription( reader ) as PenguinDescription;
		
		int itemCount = reader.ReadInt32();
		for( int i = 0; i < itemCount; i++ ){
			// Items that cannot be read as null are skipped, so the loaded count can be smaller
			// than the stored one.
			BaseItem item = BinarySaveUtils.ReadItem( reader );
			if( item != null ){
				ownedItems.Add( item );
			}
		}
		
		// Format 0 carries no in-use list, so usedItems stays empty after this read.
		dailyReward = new DailyReward();
		dailyReward.ReadSaveData( reader );
		
		// Upgrades start from the defaults before the saved data is read into them.
		upgradeGroup = UpgradeDatabase.CreateDefaultUpgrades();
		upgradeGroup.ReadSaveData( reader );
		
		achievementManager = new AchievementManager();
		achievementManager.ReadSaveData( reader );
	}
	
	public void ReadSaveData1( System.IO.BinaryReader reader ){
		_highScore = reader.ReadSingle();
		_highScorePenguinSaved = reader.ReadInt32();
		_coins = Mathf.Max( reader.ReadInt32(), 0 );
		lastSelectedPenguin = BinarySaveUtils.ReadDescription( reader ) as PenguinDescription;
		
		int itemCount = reader.ReadInt32();
		for( int i = 0; i < itemCount; i++ ){
			BaseItem item = BinarySaveUtils.ReadItem( reader );
			if( item != null ){
				ownedItems.Add( item );
			}
		}
		
		itemCount = reader.ReadInt32();
		for( int i = 0; i < itemCount; i++ ){
			BaseItem item = BinarySaveUtils.ReadItem( reader );
			if( item != null ){
				// Used items go into both lists, which restores usedItems as a subset of
				// ownedItems.
				usedItems.Add( item );
				ownedItems.Add( item );
			}
		}
		
		dailyReward = new DailyReward();
		dailyReward.ReadSaveData( reader );
		
		upgradeGroup = UpgradeDatabase.CreateDefaultUpgrades();
		upgradeGroup.ReadSaveData( reader );
		
		achievementManager = new AchievementManager();
		achievementManager.ReadSaveData( reader );
	}
	
	public static LocalPlayer CreateFromSaveData( System.IO.BinaryReader reader ){
		LocalPlayer localPlayer = new LocalPlayer();
		localPlayer.ReadSaveData( reader );
		return localPlayer;
	}
}
