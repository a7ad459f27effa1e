/*
 * Reads every gameObjectName child element as the section's prefab names. The names are used to
 * build the section and are also returned by GetGameObjectPrefabNames.
 */
using UnityEngine;
using System.Xml;

namespace TrackSections {
	public class GameObjectSectionDescription: TrackSectionDescription {
        protected string[] names;

        public override void InitializeFromXml(XmlElement element) {
			base.InitializeFromXml (element);
            names = ParseStringsFromChildXmlElement(element, "gameObjectName");
		}

        public override TrackSection CreateTrackSection() {
            return new GameObjectSection(this, names);
        }

        public override string[] GetGameObjectPrefabNames() {
            return names;
        }
    }
}
