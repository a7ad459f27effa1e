using System.IO;
using Achievements.Descriptions;
using GameEvents;
using UnityEngine;

namespace Achievements
{
    /// <summary>
    /// The player's progress on one achievement: achievementValue counts towards the description's
    /// completeValue, and percentCompleted is the same progress out of 100.
    /// </summary>
    public class Achievement
    {
        public AchievementDescription description;
        public float achievementValue;
        protected EventDispatcher gameEventDispatcher;
        private float _percentCompleted;
        private AchievementManager manager;

        public Achievement(AchievementDescription description, AchievementManager manager)
        {
            this.description = description;
            this.manager = manager;
        }

        /// <summary>
        /// The id the platforms know the achievement by.
        /// </summary>
        public string id
        {
            get { return this.description.id.ToString(); }
        }

        /// <summary>
        /// Setting it, as a merge with a remote service does, moves achievementValue in step.
        /// </summary>
        public float percentCompleted
        {
            get { return this._percentCompleted; }
            set
            {
                this._percentCompleted = value;
                this.achievementValue = value / 100f * this.description.completeValue;
            }
        }

        public bool IsCompleted()
        {
            return this._percentCompleted >= 100f;
        }

        /// <summary>
        /// Subclasses add their listeners after this call.
        /// </summary>
        public virtual void RegisterListeners(EventDispatcher gameEventDispatcher)
        {
            this.gameEventDispatcher = gameEventDispatcher;
        }

        /// <summary>
        /// Keeps the dispatcher, which subclasses use after this call to remove their listeners.
        /// </summary>
        public virtual void RemoveListeners()
        {
        }

        /// <summary>
        /// Listens again unless completed; does nothing if it never listened.
        /// </summary>
        public void ResetListeners()
        {
            if(this.gameEventDispatcher != null)
            {
                RemoveListeners();
                if(!IsCompleted())
                {
                    RegisterListeners(this.gameEventDispatcher);
                }
            }
        }

        /// <summary>
        /// Only a value above the stored one counts; reaching completeValue completes the
        /// achievement and stops listening.
        /// </summary>
        public void TryReportProgress(float value)
        {
            if(IsCompleted() || value <= this.achievementValue)
            {
                return;
            }
            this.achievementValue = value;
            this._percentCompleted = Mathf.Min(100f, value / this.description.completeValue * 100f);
            this.manager.ReportProgress(this);
            if(IsCompleted())
            {
                this.manager.OnAchievementCompleted(this);
                if(this.gameEventDispatcher != null)
                {
                    RemoveListeners();
                }
            }
        }

        public void ReportComplete()
        {
            TryReportProgress(this.description.completeValue);
        }

        /// <summary>
        /// The answer of a remote service. Nothing is retried here: progress a service lacks is
        /// sent again when it next loads.
        /// </summary>
        public void OnReportProgressCompleted(bool success)
        {
        }

        public void WriteSaveData(BinaryWriter writer)
        {
            writer.Write(this._percentCompleted);
            writer.Write(this.achievementValue);
        }

        public void ReadSaveData(BinaryReader reader)
        {
            this._percentCompleted = reader.ReadSingle();
            this.achievementValue = reader.ReadSingle();
        }
    }
}
