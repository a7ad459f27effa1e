/*
 * Completes when a particular powerup is used. The description names either a powerup id, matched
 * exactly, or a type name. A type name matches when the used powerup's description is that type or
 * derives from it.
 */
using Achievements.Descriptions;
using GameEvents;

namespace Achievements
{
    public class UserPowerupAchievement : Achievement
    {
        public UserPowerupAchievement(AchievementDescription description, AchievementManager manager) 
            : base(description, manager)
        {
        }

        public UsePowerupAchievementDescription usePowerupAchievementDescription
        {
            get { return description as UsePowerupAchievementDescription; }
        }

        public override void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            base.RegisterListeners(gameEventDispatcher);
            gameEventDispatcher.AddEventListener<UsePowerupEvent>(OnUsePowerup);
        }

        public override void RemoveListeners()
        {
            base.RemoveListeners();
            gameEventDispatcher.RemoveEventListener<UsePowerupEvent>(OnUsePowerup);
        }

        public void OnUsePowerup(UsePowerupEvent usePowerupEvent)
        {
            // The id is checked first; the type name is consulted only when the ids differ.
            if (usePowerupEvent.powerupDescription.id == usePowerupAchievementDescription.powerupDescriptionId)
            {
                ReportComplete();
            }
            else if (usePowerupAchievementDescription.powerupDescriptionType != null)
            {
                // Type.GetType returns null for a name it cannot resolve, and the use is then
                // ignored; a name outside the calling assembly and mscorlib must be
                // assembly-qualified.
                System.Type descriptionType = System.Type.GetType(usePowerupAchievementDescription.powerupDescriptionType);

                if (descriptionType != null && descriptionType.IsAssignableFrom(usePowerupEvent.powerupDescription.GetType()))
                {
                    ReportComplete();
                }
            }
        }
    }
}
