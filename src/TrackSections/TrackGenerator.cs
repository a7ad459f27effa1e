using System.Collections.Generic;
using UnityEngine;

namespace TrackSections {
	/// <summary>
	/// Builds the run's track sections one at a time: queued ones first, otherwise a weighted draw
	/// among the sections whose requirements hold.
	/// </summary>
	public class TrackGenerator {
		/// <summary>
		/// Every registered track section description.
		/// </summary>
		public static List<TrackSectionDescription> trackSectionDescriptions {
			get { return DescriptionDatabase.FindDescriptions<TrackSectionDescription>(); }
		}

		/// <summary>
		/// Served first, in order, before any draw.
		/// </summary>
		public List<TrackSectionDescription> nextTrackSectionDescriptions = new List<TrackSectionDescription>();

		public PowerupGenerator powerupGenerator = new PowerupGenerator();

		public TrackSection generateNextTrackSection(LevelContext levelContext) {
			TrackSectionDescription trackSectionDescription;
			if (nextTrackSectionDescriptions.Count > 0) {
				trackSectionDescription = nextTrackSectionDescriptions[0];
				nextTrackSectionDescriptions.RemoveAt(0);
			}
			else {
				trackSectionDescription = PickTrackSectionDescription(levelContext);
			}
			return generateNextTrackSection(trackSectionDescription, levelContext);
		}

		/// <summary>
		/// Builds the section so that it starts where the track built so far ends.
		/// </summary>
		public TrackSection generateNextTrackSection(TrackSectionDescription trackSectionDescription, LevelContext levelContext) {
			TrackSection trackSection = trackSectionDescription.CreateTrackSection();
			trackSection.startPoint = levelContext.lastTrackSectionEndPoint;
			trackSection.initialize(levelContext);
			return trackSection;
		}

		/// <summary>
		/// Draws among the available sections with a positive weight, in proportion to the weight.
		/// </summary>
		private TrackSectionDescription PickTrackSectionDescription(LevelContext levelContext) {
			List<TrackSectionDescription> candidates = new List<TrackSectionDescription>();
			List<float> weights = new List<float>();
			float totalWeight = 0;
			foreach (TrackSectionDescription trackSectionDescription in trackSectionDescriptions) {
				float weight = trackSectionDescription.GetWeight(levelContext);
				if (weight > 0 && trackSectionDescription.IsAvailable(levelContext)) {
					candidates.Add(trackSectionDescription);
					weights.Add(weight);
					totalWeight += weight;
				}
			}
			float pick = Random.value * totalWeight;
			for (int i = 0; i < candidates.Count - 1; i++) {
				pick -= weights[i];
				if (pick < 0) {
					return candidates[i];
				}
			}
			return candidates[candidates.Count - 1];
		}
	}
}
