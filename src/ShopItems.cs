/*
 * Shows a shop entry's price on its child text mesh and sizes its button's collider, finding both
 * children by path on first use and caching them.
 */
using UnityEngine;
using System.Globalization;

public class ShopItems : MonoBehaviour {

	public ItemType itemType;
	public int price;

	private tk2dTextMesh m_PriceTag;
	private tk2dButton m_Button;

	public void SetPrice() {
		// The "#,#" format groups thousands with commas, so 1500 reads "1,500 Coins", while a
		// price of 0 prints no digits at all.
		cachedPriceTag.text = price.ToString("#,#", CultureInfo.InvariantCulture) + " Coins";
		cachedPriceTag.cachedTransform.localPosition = new Vector3(240f, 78f, cachedPriceTag.cachedTransform.localPosition.z);
		cachedPriceTag.Commit();
		cachedButton.cachedCollider.center = new Vector3(243f, 460f, 0f);
		cachedButton.cachedCollider.size = new Vector3(486f, 945f, 0.4f);
	}

	private tk2dTextMesh cachedPriceTag {
		get {
			if(m_PriceTag == null) {
				m_PriceTag = transform.FindChild("Background/Amount").GetComponent<tk2dTextMesh>();
			}
			return m_PriceTag;
		}
	}

	private tk2dButton cachedButton {
		get {
			if(m_Button == null) {
				m_Button = transform.FindChild("Background").GetComponent<tk2dButton>();
			}
			return m_Button;
		}
	}

}
