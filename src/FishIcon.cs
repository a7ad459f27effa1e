/*
 * Keeps the coin icon just left of the coin count label, moving it every frame, in the editor too,
 * so it stays aligned as digits are added.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FishIcon : MonoBehaviour {
	
	public UILabel coinsLabel;
	
	UISprite iconSprite;
	float maxCharWidth;

	Transform thisTransform;
	
	public void Awake()
	{
		thisTransform = transform;
		iconSprite = GetComponent<UISprite>();
		coinsLabel.text = "0";			
		// Measured while the label reads "0", so one character's width stands for every digit.
		maxCharWidth = coinsLabel.relativeSize.x;
	}

	void Update()
	{
		if (coinsLabel != null)
		{
			Vector3 position = thisTransform.position;
			// E.g. 3 digits: the offset is 3 character widths plus 0.5 in label space, turned into
			// world units by the label's scale.
			position.x = coinsLabel.cachedTransform.position.x - (coinsLabel.text.Length * maxCharWidth + 0.5f) * coinsLabel.cachedTransform.lossyScale.x;
			position.x -= (iconSprite.pivotOffset.x + iconSprite.relativeSize.x) * iconSprite.cachedTransform.lossyScale.x; 
			thisTransform.position = position;
		}
	}
}
