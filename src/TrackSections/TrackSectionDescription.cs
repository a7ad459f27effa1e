using System;
using System.Collections.Generic;
using System.Xml;
using Modifiers;
using Requirements;

namespace TrackSections {
	/// <summary>
	/// Data for one kind of track section: how it joins its neighbours, when the generator may
	/// pick it and how likely it is to be picked.
	/// </summary>
	public abstract class TrackSectionDescription : Description {
		public bool hasStartEdge;
		public bool hasEndEdge;
		public bool modeStart;
		public bool modeEnd;
		public bool flipped;
		public int startHeightType;
		public int endHeightType;
		public int startWidthType;
		public int endWidthType;
		public TrackSectionMode trackSectionMode = TrackSectionMode.Normal;
		/// <summary>
		/// Draw weight before the modifiers; 0 keeps the section out of the random draw (start,
		/// landing and tutorial sections).
		/// </summary>
		public float weight = 100;
		/// <summary>
		/// Track length since the last start edge that a section with a start edge needs.
		/// </summary>
		public float startEdgeDistance = 100;
		public List<ValueModifier> weightModifiers = new List<ValueModifier>();
		public RequirementGroup requirements;

		private RequirementGroup allRequirements;

		public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml(element);
			hasStartEdge = ParseBoolXmlAttribute(element, "hasStartEdge");
			hasEndEdge = ParseBoolXmlAttribute(element, "hasEndEdge");
			modeStart = ParseBoolXmlAttribute(element, "modeStart");
			modeEnd = ParseBoolXmlAttribute(element, "modeEnd");
			flipped = ParseBoolXmlAttribute(element, "flipped");
			startHeightType = ParseIntXmlAttribute(element, "startHeightType");
			endHeightType = ParseIntXmlAttribute(element, "endHeightType");
			startWidthType = ParseIntXmlAttribute(element, "startWidthType");
			endWidthType = ParseIntXmlAttribute(element, "endWidthType");
			trackSectionMode = (TrackSectionMode)Enum.Parse(typeof(TrackSectionMode), ParseStringXmlAttribute(element, "mode", "Normal"), true);
			weight = ParseFloatXmlAttribute(element, "weight", weight);
			startEdgeDistance = ParseFloatXmlAttribute(element, "startEdgeDistance", startEdgeDistance);
			requirements = ParseRequirementGroupFromChildXmlElement(element, "requirements");
			XmlElement modifiersElement = element["weightModifiers"];
			if (modifiersElement != null) {
				foreach (XmlNode node in modifiersElement) {
					XmlElement modifierElement = node as XmlElement;
					ValueModifier modifier = modifierElement != null ? XmlToTypeMappings.CreateInstanceFromXmlName(modifierElement.Name) as ValueModifier : null;
					if (modifier != null) {
						modifier.InitializeFromXml(modifierElement);
						weightModifiers.Add(modifier);
					}
				}
			}
		}

		private static bool ParseBoolXmlAttribute(XmlElement element, string attributeName) {
			return ParseStringXmlAttribute(element, attributeName, "false").ToLower() == "true";
		}

		public abstract TrackSection CreateTrackSection();

		/// <summary>
		/// The prefabs the section is built from, for preloading; null when it names none.
		/// </summary>
		public virtual string[] GetGameObjectPrefabNames() {
			return null;
		}

		/// <summary>
		/// The XML requirements and the joins: same end height and width types as the last
		/// section, a matching mode, not the last section again, and room since the last start edge.
		/// </summary>
		public bool IsAvailable(LevelContext levelContext) {
			if (allRequirements == null) {
				allRequirements = new RequirementGroup();
				if (requirements != null) {
					allRequirements.AddRequirement(requirements);
				}
				allRequirements.AddRequirement(new HasHeightTypeInLastSectionRequirement(startHeightType));
				allRequirements.AddRequirement(new HasWidthTypeInLastSectionRequirement(startWidthType));
				allRequirements.AddRequirement(new MatchLastTrackSectionModeRequirement(modeStart ? TrackSectionMode.Normal : trackSectionMode));
				allRequirements.AddRequirement(new NotSameAsLastSectionRequirement(this));
				if (hasStartEdge) {
					allRequirements.AddRequirement(new AtLeastDistanceFromLastStartEdgeRequirement(startEdgeDistance));
				}
			}
			return allRequirements.IsSatisfied(levelContext);
		}

		/// <summary>
		/// The base weight passed through each modifier whose requirement holds, in order.
		/// </summary>
		public float GetWeight(LevelContext levelContext) {
			float value = weight;
			foreach (ValueModifier modifier in weightModifiers) {
				if (modifier.IsRequirementSatisfied(levelContext)) {
					value = modifier.Apply(value, levelContext);
				}
			}
			return value;
		}
	}
}
